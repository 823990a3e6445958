// Scene 3, the menu/login: MainMenuManager (with the data sheet and the terms), LogInManager and its panels,
// OptionManager and LAPManager (both kept across scenes by themselves), AdManager, and the login buttons.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildMenu()
		{
			GameObject menu = Make.Obj("MainMenuManager");
			DatasheetManager sheet = menu.AddComponent<DatasheetManager>();
			sheet.gamedata = GameData();
			MainMenuManager main = menu.AddComponent<MainMenuManager>();
			main.DATASHEETMANAGER = sheet;
			menu.AddComponent<TermsAndConditionsVar>();
			Make.Obj("LAPManager").AddComponent<LAPManager>();
			Make.Obj("AdManager").AddComponent<AdManager>();

			RectTransform canvas = Make.Comp<RectTransform>("Canvas");
			canvas.gameObject.AddComponent<Canvas>();

			OptionManager option = Make.Comp<OptionManager>("OptionManager");
			option.CANVAS = canvas;
			// The note box is a prefab the manager instantiates under the canvas; its button destroys the copy.
			GameObject note = Make.Obj("NoConnectionNoteBox");
			Make.Button<EasyCloseNDestroyButtonController>("CloseNoConnectionNote", note.transform).PANEL = note;
			option.NO_CONNECTION_NOTE_BOX = Engine.AsPrefab(note);

			LogInManager login = Make.Comp<LogInManager>("LogInManager");

			// Login interface, all of it hidden by a guest sign-in or the bypass.
			Transform panel = Make.Obj("LoginPanel", canvas).transform;
			login.LOGINTEXT1 = Make.Obj("LOGINTEXT1", panel);
			InputField user = Make.Comp<InputField>("Username", panel);
			InputField pass = Make.Comp<InputField>("Password", panel);
			login.LOGINFIELD1 = user.gameObject;
			login.LOGINFIELD2 = pass.gameObject;
			LoginButtonController loginBtn = Make.Button<LoginButtonController>("LoginButton", panel);
			loginBtn.USERNAME = user;
			loginBtn.PASSWORD = pass;
			login.LOGINBUTTON = loginBtn.gameObject;
			login.SIGNUPBUTTON = Make.Obj("SIGNUPBUTTON", panel);
			login.SEPARATOR = Make.Obj("SEPARATOR", panel);
			SignInAsGuestButtonController guest = Make.Button<SignInAsGuestButtonController>("GuestButton", panel);
			guest.THINGS_TO_DISABLE = new GameObject[] { panel.gameObject };
			login.SIGNUPASGUESTBUTTON = guest.gameObject;
			login.LOGINFIELD1_WGL = Make.Obj("LOGINFIELD1_WGL", panel);
			login.LOGINFIELD2_WGL = Make.Obj("LOGINFIELD2_WGL", panel);
			login.LOGINBUTTON_WGL = Make.Obj("LOGINBUTTON_WGL", panel);
			Transform lap = Make.Obj("LAPLogin", panel).transform;
			InputField classId = Make.Comp<InputField>("ClassId", lap);
			InputField studentId = Make.Comp<InputField>("StudentId", lap);
			LoginLAPButtonController lapBtn = Make.Button<LoginLAPButtonController>("LAPLoginButton", lap);
			lapBtn.CLASSID = classId;
			lapBtn.STUDENTID = studentId;
			BypassLoginButtonController bypass = Make.Button<BypassLoginButtonController>("BypassButton", panel);
			bypass.panelsToDisable = new GameObject[] { panel.gameObject };
			bypass.panelsToEnable = new GameObject[0];

			// Start and stage select, shown by LogInManager.prepareGame.
			GameObject startGame = Make.Obj("START_GAME_BTN", canvas, false);
			login.START_GAME_BTN = startGame;
			StartGameButtonController start = Make.Button<StartGameButtonController>("StartButton", startGame.transform);
			Make.Button<StageSelectButtonController>("Stage1Button", startGame.transform).stage = 1;
			Make.Button<StageSelectButtonController>("Stage2Button", startGame.transform).stage = 2;
			start._loadingSplash = Make.Obj("LoadingSplash", canvas, false);

			// Terms: the tick and the confirm button start in step (tick hidden, confirm not pressable).
			GameObject tos = Make.Obj("TOS", canvas, false);
			login.TOS = tos;
			TOSCheckboxButtonController box = Make.Button<TOSCheckboxButtonController>("TOSCheckbox", tos.transform);
			box.CHECKBOX_TICK = Make.Text("CHECKBOX_TICK", box.transform, "ticked").gameObject;
			box.CHECKBOX_TICK.SetActive(false);
			TOSConfirmButtonController confirm = Make.Button<TOSConfirmButtonController>("TOSConfirmButton", tos.transform);
			confirm.panelToClose = tos;
			box.CONFIRM_BUTTON_IMG = confirm.GetComponent<Image>();
			box.CONFIRM_BUTTON_HANDLE = confirm.GetComponent<UIButtonHandler>();
			box.CONFIRM_BUTTON_HANDLE.interactable = false;

			// The login response box and the bypass's debug panel.
			login.RESPONSE_PANEL = Make.Obj("RESPONSE_PANEL", canvas, false);
			login.RESPONSE_TEXT = Make.Text("RESPONSE_TEXT", login.RESPONSE_PANEL.transform);
			Make.Button<CloseLoginResponseButtonController>("CloseResponseButton", login.RESPONSE_PANEL.transform);
			bypass.debugPanel = Make.Obj("debugPanel", canvas, false);
			bypass.debugText = Make.Text("debugText", bypass.debugPanel.transform);
		}
	}
}
