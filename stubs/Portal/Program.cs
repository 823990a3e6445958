// Stand-in for the course portal server the game logs in to and reports to (accounts.json beside it).
// Run: dotnet run --project stubs/Portal -- PORT (0: a free one, printed). Answers the form POSTs of ConnectionManager.
using System.Collections.Concurrent;
using System.Text.Json;

var accounts = JsonSerializer.Deserialize<Dictionary<string, Account>>(
	File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")),
	new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
var tokens = new ConcurrentDictionary<string, string>();
var builder = WebApplication.CreateSlimBuilder();
builder.Logging.ClearProviders();
var app = builder.Build();
app.Urls.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "5080"));

IFormCollection Log(HttpRequest r)
{
	var f = r.Form;
	Console.WriteLine(r.Path + " " + string.Join(" ", f.Select(p => p.Key + "=" + p.Value)));
	return f;
}

app.MapPost("/api/v2/auth", (HttpRequest r) =>
{
	var f = Log(r);
	string user = f["username"], course = f["courseId"];
	if (!accounts.TryGetValue(user, out var a) || a.password != f["password"])
		return Results.Json(new { error = false, status = 2, message = "Wrong username or password." });
	if (!a.courses.TryGetValue(course, out var unlocked))
		return Results.Json(new { error = false, status = 3, message = "You do not hold course " + course + "." });
	if (!unlocked)
		return Results.Json(new { error = false, status = 4, message = "Course " + course + " is not unlocked yet." });
	var token = Guid.NewGuid().ToString("N");
	tokens[token] = user;
	return Results.Json(new { error = false, status = 1, message = "Welcome, " + user + "!", token });
});

foreach (var path in new[] { "/api/v2/analytic", "/api/v2/updateCourseStatus", "/api/v2/logUserData" })
	app.MapPost(path, (HttpRequest r) =>
	{
		var f = Log(r);
		return tokens.TryGetValue(f["token"].ToString(), out var u) && u == f["username"]
			? Results.Json(new { error = false })
			: Results.Json(new { error = true, message = "Invalid token." });
	});

app.Start();
Console.WriteLine("Portal stand-in listening on " + app.Urls.First());
app.WaitForShutdown();

record Account(string password, Dictionary<string, bool> courses);
