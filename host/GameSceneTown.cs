// Scene 1, the game (part): the town — stores and cafe names, the path nodes civilians and cars walk
// (tagged PathNodesCiv, PathNodesSpecial, PathNodesCar), the civilian, car and coin prefabs — and the
// card feedback objects under the Toolbox.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static GameObject WorldObject(string n, Transform p, float x = 0, float y = 0, bool a = true)
		{
			GameObject g = Make.Obj(n, p, a);
			g.transform.position = new Vector3(x, y, 0);
			return g;
		}

		static PathNode Node(string n, Transform p, float x, float y, string tag = null)
		{
			GameObject g = WorldObject(n, p, x, y);
			if (tag != null) g.tag = tag;
			PathNode pn = g.AddComponent<PathNode>();
			pn.LINKED_PATHS = new GameObject[0];
			pn.LINKED_PATHS_SORT_ORDER = new int[0];
			return pn;
		}

		static void Link(PathNode a, params PathNode[] b) => a.LINKED_PATHS = Array.ConvertAll(b, n => n.gameObject);

		// A walker or a car: the root moves, the script sits on its child.
		static GameObject Walker<C>(string n) where C : MonoBehaviour
		{
			GameObject g = Make.Obj(n);
			GameObject body = Make.Obj("Body", g.transform);
			body.AddComponent<SpriteRenderer>();
			body.AddComponent<Animator>();
			body.AddComponent<C>();
			return g;
		}

		// A card's feedback: FeedbackData keys it by the card's name and plays its steps in turn.
		static FeedbackObj Feedback(Transform box, string card, bool assess = false)
		{
			GameObject c = Make.Obj(card + " Feedback", box, false);
			c.AddComponent<FeedbackController>().actionName = card;
			FeedbackObj f = Make.Obj("Feedback", c.transform, false).AddComponent<FeedbackObj>();
			f.duration = 2;
			f.CHECK_ASSESSMENT = assess;
			if (assess)
			{
				f.POSITIVE_FEEDBACK = Make.Obj("POSITIVE_FEEDBACK", f.transform, false);
				f.NEGATIVE_FEEDBACK = Make.Obj("NEGATIVE_FEEDBACK", f.transform, false);
			}
			return f;
		}

		// The town part of a card's feedback (camera move, new store, people walking), with its
		// "Pos1" where they start.
		static NonCanvasFeedbackObj InTown(FeedbackObj f, FeedbackObj.FeedbackType type, float x, float y)
		{
			f.useNonCanvasObj = true;
			f.nonCanvasObj = WorldObject("InTown", f.transform, 0, 0, false);
			WorldObject("Pos1", f.nonCanvasObj.transform, x, y);
			NonCanvasFeedbackObj n = f.nonCanvasObj.AddComponent<NonCanvasFeedbackObj>();
			n.feedbackType = type;
			return n;
		}

		static void Town(Transform box, CivilianManager cm, CoinManager coins, StoreManager stores)
		{
			Transform town = Make.Obj("Town").transform;

			// The player's stores (the first open, the others open with a new-store card; each has
			// its three levels and the two transitions) and the competitors' cafes.
			float[] sx = { 0, 4, -4, 4 }, sy = { 0, 2, 2, -2 }, cx = { 0, -6, 8, 11 }, cy = { 0, -4, 4, -4 };
			stores.STORES = new GameObject[4];
			stores.CAFE_EDGE_PARTICLES = new ParticleSystem[4];
			stores.CAFE_NAME_OBJS = new CafeNameObj[4];
			stores.COMPETITOR_STORES = new GameObject[3];
			for (int i = 0; i < 4; i++)
			{
				GameObject s = stores.STORES[i] = WorldObject("Store" + i, town, sx[i], sy[i], i == 0);
				StoreObj so = s.AddComponent<StoreObj>();
				foreach (string n in new[] { "StarbuxCONST", "Starbux1To2CONST", "Starbux2CONST", "Starbux2To3CONST", "Starbux3CONST" })
					Make.Obj(n, s.transform, n == "StarbuxCONST");
				so.RESERVED_SIGN = Make.Obj("ReservedSign", s.transform);
				GameObject edge = Make.Obj("CafeEdge", s.transform);
				stores.CAFE_EDGE_PARTICLES[i] = edge.AddComponent<ParticleSystem>();
				edge.AddComponent<MeshRenderer>();
				// The level 3 model last: stage 2 shows a store's last child (StoreManager.Initialize).
				s.transform.Find("Starbux3CONST").SetSiblingIndex(s.transform.childCount - 1);
			}
			for (int i = 0; i < 4; i++)
			{
				// Cafe 0 is the player's, 1-3 the competitors' (named from the data sheet).
				GameObject cafe = stores.STORES[0];
				if (i > 0) cafe = stores.COMPETITOR_STORES[i - 1] = WorldObject("Competitor" + i, town, cx[i], cy[i]);
				CafeNameObj cn = WorldObject("CafeName" + i, town, cafe.transform.position.x, cafe.transform.position.y).AddComponent<CafeNameObj>();
				cn.CAFE = cafe;
				cn.CAFE_NAME_BG = Make.Obj("NameBoard", cn.transform, false);
				cn.CAFE_NAME_BG.AddComponent<Animator>();
				cn.CAFE_NAME_TEXT_MESH = Make.Obj("Name", cn.CAFE_NAME_BG.transform).AddComponent<TextMesh>();
				stores.CAFE_NAME_OBJS[i] = cn;
			}
			stores.STAGE2_ADDITIONAL_STORES = new[] { WorldObject("Stage2Store1", town, -8, 0, false), WorldObject("Stage2Store2", town, 8, 0, false) };
			// Held, the cafe shows its labour, output and demand.
			CafeButtonController cafeBtn = UIButton<CafeButtonController>("Cafe", ui);
			cafeBtn.cafeInfoPanel = UIObject("CafeInfo", ui, false);
			UIText("Stats", cafeBtn.cafeInfoPanel.transform);

			// Civilians walk a ring of nodes and leave at Exit (StoreDoor0 is where hired staff
			// go). The sales line walks from SalesStart to SalesPoint, each dropping a coin.
			Transform civNodes = Make.Obj("CivNodes", town).transform;
			PathNode c0 = Node("C0", civNodes, -5, -3, "PathNodesCiv"), c1 = Node("C1", civNodes, 0, -3, "PathNodesCiv"),
				c2 = Node("C2", civNodes, 5, -3, "PathNodesCiv"), c3 = Node("C3", civNodes, 5, 3, "PathNodesCiv"),
				c4 = Node("C4", civNodes, -5, 3, "PathNodesCiv"), exit = Node("Exit", civNodes, 7, -3),
				door = Node("StoreDoor0", civNodes, 0, -1), sales = Node("SalesStart", civNodes, -2, -1, "PathNodesSpecial"),
				till = Node("SalesPoint", civNodes, -0.5f, -1);
			c0.IS_SPAWN_POINT = exit.IS_DESPAWN_POINT = door.IS_STORE = till.IS_SALES_NODE = true;
			Link(c0, c1, c4);
			Link(c1, c0, c2);
			Link(c2, c1, c3, exit);
			Link(c3, c2, c4);
			Link(c4, c3, c0);
			Link(sales, till);
			cm.SPECIAL_SALES_NODE = sales.gameObject;
			cm.STORE_LIST_OBJ = new[] { door.gameObject };
			cm.RESEARCH_LIST_OBJ = new[] { WorldObject("ResearchLab", town, 3, 4) };
			cm.FARM_LIST_OBJ = new[] { WorldObject("Farm", town, -7, 4) };
			cm.CIVILIAN_POOL = WorldObject("CivilianPool", town);
			cm.CIVILIAN_PARENT = WorldObject("Civilians", town);
			cm.civilianPoolSize = 12;
			// The townsfolk; the researcher walks only to the lab (CIVILIAN_WORLD_EXCLUDE), the working male also negotiates.
			cm.CIVILIAN_PREFABS = Array.ConvertAll(new[] { "Civilian", "Researcher", "WorkingMale" }, n =>
			{
				GameObject civ = Walker<CivilianObj>(n);
				GameObject body = civ.transform.GetChild(0).gameObject;
				body.GetComponent<CivilianObj>().shadow = Make.Obj("Shadow", body.transform);
				body.GetComponent<CivilianObj>().shadow.AddComponent<SpriteRenderer>();
				return Prefab(civ);
			});
			cm.BARISTA_PREFABS = new[] { cm.CIVILIAN_PREFABS[0] };
			cm.researcherIx = 1;
			cm.workingMaleIx = 2;
			cm.CIVILIAN_WORLD_EXCLUDE = new[] { cm.researcherIx };
			GameObject dust = Make.Obj("Dust");
			dust.AddComponent<ParticleSystem>();
			dust.AddComponent<MeshRenderer>();
			dust.AddComponent<CharacterParticleChildSpriteSorter>();
			cm.dustParticlesPrefab = Prefab(dust);
			GameObject coin = Make.Obj("Coin");
			coin.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
			coin.AddComponent<CoinObj>();
			coins.COIN_PREFAB = Prefab(coin);

			// Cars drive a ring of their own and leave at CarExit.
			Transform carNodes = Make.Obj("CarNodes", town).transform;
			PathNode k0 = Node("K0", carNodes, -8, -4.5f, "PathNodesCar"), k1 = Node("K1", carNodes, 8, -4.5f, "PathNodesCar"),
				k2 = Node("K2", carNodes, 8, 4.5f, "PathNodesCar"), k3 = Node("K3", carNodes, -8, 4.5f, "PathNodesCar"),
				kx = Node("CarExit", carNodes, 10, -4.5f);
			k0.IS_SPAWN_POINT = kx.IS_DESPAWN_POINT = true;
			Link(k0, k1);
			Link(k1, k2, kx);
			Link(k2, k3);
			Link(k3, k0);
			CarManager cars = Make.Obj("CarManager").AddComponent<CarManager>();
			cars.CAR_POOL = WorldObject("CarPool", town);
			cars.CAR_PARENT = WorldObject("Cars", town);
			cars.carPoolSize = 6;
			cars.CAR_PREFABS = new[] { Prefab(Walker<CarObj>("Car")) };
			RedLightTriggerManager lights = Make.Obj("RedLightTriggerManager").AddComponent<RedLightTriggerManager>();
			lights.CIV_NODES_PARENT = civNodes.gameObject;
			lights.CAR_NODES_PARENT = carNodes.gameObject;

			// What the settings switch in the town.
			settings.randomCivilianParent = cm.CIVILIAN_PARENT.transform;
			settings.buildingColliders = WorldObject("BuildingColliders", town);
			settings.buildingShadows = WorldObject("BuildingShadows", town);
			settings.treeShadows = WorldObject("TreeShadows", town);

			// Card feedback: Hire and Flyers are assessed (red flags); Hire, Research and Negotiate
			// send someone walking; the store cards open or grow a store.
			NonCanvasFeedbackObj hire = InTown(Feedback(box, "Hire", true), FeedbackObj.FeedbackType.hire, -2, -1);
			hire.gameObject.AddComponent<HireNonCanvasFB>().SMILEY_OBJ = Make.Obj("Smiley", hire.transform, false);
			hire.GetComponent<HireNonCanvasFB>().SMILEY_OBJ.AddComponent<SpriteRenderer>();
			Feedback(box, "Flyers", true);
			// Stage 2's assessed pricing cards: a wrong choice opens its hint (FeedbackObj.openHintIfNeed).
			foreach (string card in new[] { "Price Haggling", "Online E-Commerce", "Increase Price in Finance Dist" })
				Feedback(box, card, true);
			InTown(Feedback(box, "Open New Store"), FeedbackObj.FeedbackType.opennewstore, 0, 0);
			InTown(Feedback(box, "Expand Store"), FeedbackObj.FeedbackType.expandstore, 0, 0);
			InTown(Feedback(box, "Research"), FeedbackObj.FeedbackType.research, 1, 2);
			InTown(Feedback(box, "Negotiate"), FeedbackObj.FeedbackType.negotiate, -5, 3);
		}
	}
}
