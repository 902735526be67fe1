// The start's scene builder: makes the objects of each scene, named, tagged and wired as the scripts
// look them up, in place of the engine's scene files.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The ranking server's base address, given to appConfig in every list scene.
	/// </summary>
	public static string serverURL = "http://127.0.0.1:8080/MCSNS/";

	/// <summary>
	/// Maps names to objects for the scene being built, and Bind looks up a script's GameObject
	/// fields here by field name. A later object of the same name replaces an earlier one. Of the
	/// several txtTitle objects, the item prefab's is made last, so it is the one bound.
	/// </summary>
	private static Dictionary<string, GameObject> bound = new Dictionary<string, GameObject>();

	public static void Build(string scene)
	{
		// Emptied for each scene so that no field is wired to an object of the scene that was just
		// destroyed.
		bound.Clear();
		// Made only when no active object has this tag, so a variables object kept through the
		// load is reused and not doubled.
		if (GameObject.FindWithTag("variables") == null)
			Make("variables", null, "variables").AddComponent<variables>();
		// A scene name not listed here builds nothing but the variables object.
		switch (scene)
		{
			case "title":
				Title();
				break;
			case "ingameHot":
				ListScene(typeof(UIHot));
				break;
			case "ingameRank":
				ListScene(typeof(UIRank));
				break;
			case "ingameCategory":
				ListScene(typeof(UICategory));
				break;
			case "ingameFavorite":
				ListScene(typeof(UIFavorite));
				break;
		}
	}

	/// <summary>
	/// The object joins the scene roots when it is created, and SetParent then moves it under
	/// parent. Scripts added here are not woken yet, because during Build the loop holds Awake back
	/// until the builder returns.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, string tag = null, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.SetParent(parent.transform);
		if (tag != null)
			obj.tag = tag;
		foreach (Type type in components)
			obj.AddComponent(type);
		bound[name] = obj;
		return obj;
	}

	private static GameObject Text(string name, GameObject parent, string tag = null)
	{
		return Make(name, parent, tag, typeof(Text));
	}

	private static void Title()
	{
		GameObject canvas = Make("Canvas", null, "canvas");
		// The fields are set after AddComponent but still before the title script's Awake, which
		// runs once Build returns.
		title script = Make("title", null).AddComponent<title>();
		script.gameObject.AddComponent<UITextLanguage>();
		script.subtitle = Text("subtitle", canvas);
		script.start = Text("start", canvas);
		script.explain = Text("explain", canvas);
	}

	private static void ListScene(Type screen)
	{
		GameObject canvas = Make("Canvas", null, "canvas");
		GameObject top = Make("UItop", canvas);
		Text("textTotalHeartCount", top, "myTotalHeartCount");
		Text("textLeftHeartCount", top);
		Make("badgeLeftHeartCount", top, null, typeof(Image));
		Make("btnMoreHeart", top, "btnMoreHeart", typeof(Animator));
		Make("transitionBox", canvas, null, typeof(Animator));
		// The details window holds one item whose texts and images have the same names as a list
		// row's.
		GameObject detail = Make("item", Make("windowDetail", canvas));
		foreach (string name in new[] { "txtTitle", "txtDesigner", "txtURL", "textHeartCount", "txtRankHeartCount", "txtRanking" })
			Text(name, detail);
		Make("screenShot", detail, null, typeof(Image));
		Make("panelHeartCountActiveHeart", detail, null, typeof(Image));
		// The hot screen's list uses other names than the other screens, but both lists carry the
		// itemsPanel tag that drag looks for.
		if (screen == typeof(UIHot))
			Make("hotItemsPanel", Make("windowHot", canvas, "scrollRect", typeof(ScrollRect)), "itemsPanel");
		else
			Make("itemsPanel", Make("scrollView", Make("contentsPanel", canvas), "scrollRect", typeof(ScrollRect)), "itemsPanel");
		if (screen == typeof(UIRank))
		{
			GameObject tabs = Make("panelBtnsRankType", top);
			Text("txtTotally", Make("btnRankTotal", tabs, null, typeof(Image)));
			Text("txtMonthly", Make("btnRankMonthly", tabs, null, typeof(Image)));
			Text("txtWeekly", Make("btnRankWeekly", tabs, null, typeof(Image)));
			Text("txtDaily", Make("btnRankDaily", tabs, null, typeof(Image)));
		}
		if (screen == typeof(UICategory))
		{
			GameObject window = Make("windowCategory", canvas);
			// The same window is also bound under this second name.
			bound["UIwindowCategory"] = window;
			// Builds eighteen category buttons, btnCategory1 to btnCategory18, each with a child
			// named Text.
			for (int i = 1; i <= 18; i++)
				Text("Text", Make("btnCategory" + i, window));
		}
		if (screen == typeof(UICategory) || screen == typeof(UIFavorite))
			Text("txtTitle", top, "UITextTitle");
		Prefabs();

		GameObject menu = Make("menu", canvas);
		// All scripts share one object, so SendMessage reaches each of them. After Build they wake
		// in this order.
		Type[] scripts = { screen, typeof(xmlReader), typeof(userData), typeof(scrollController), typeof(transition),
			typeof(spriteChanger), typeof(functions), typeof(UITextLanguage), typeof(appConfig), typeof(debugController),
			typeof(UIBtns), typeof(taskManager) };
		GameObject main = Make("mainController", null, null, scripts);
		// Set before appConfig's Awake runs, so the scripts see the start's address from their
		// first call.
		main.GetComponent<appConfig>().serverURL = serverURL;
		// Bind runs after every script exists and still before any Awake.
		foreach (Type type in scripts)
			Bind(main.GetComponent(type), menu);
	}

	/// <summary>
	/// The row, heart, rank number and popup prefabs, kept out of the scene.
	/// </summary>
	private static void Prefabs()
	{
		GameObject item = Make("item", null, "item");
		foreach (string name in new[] { "textHeartCount", "txtTitle", "txtDesigner" })
			Text(name, item);
		foreach (string name in new[] { "btnViewDetails", "panelHeartCountActiveHeart", "screenShot" })
			Make(name, item, null, typeof(Image));
		foreach (string name in new[] { "btnHeartViewDetails", "btnScreenshot", "btnAddStar", "btnSubstractStar" })
			Make(name, item);
		GameObject totalHeart = Make("rankTotalHeart", null);
		Text("txtRankTotalHeart", totalHeart);
		GameObject rankNum = Make("rankNum", null);
		Text("Text", rankNum);
		GameObject pop = Make("pop", null, "popup");
		Text("noticeMessage", pop);
		GameObject pop2 = Make("pop2", null);
		Text("noticeMessage", pop2);
		// MakePrefab takes these out of the roots, so Find and FindWithTag no longer see them.
		// Instantiate can still copy them from the bound fields.
		foreach (GameObject prefab in new[] { item, totalHeart, rankNum, pop, pop2 })
			Engine.MakePrefab(prefab);
		// Bound under the field names the scripts use; for all but item, these differ from the
		// objects' own names.
		bound["item"] = item;
		bound["totalHeart"] = totalHeart;
		bound["rankNum"] = rankNum;
		bound["pop"] = pop;
		bound["pop2"] = pop2;
	}

	/// <summary>
	/// Wires a script's public fields: sprites are blank sprites named as the field, objects are the
	/// scene's objects of that name, and a txt... field without one gets a Text object in the menu.
	/// </summary>
	private static void Bind(Component component, GameObject menu)
	{
		// Only public instance fields are wired. A Sprite field always gets a new blank sprite
		// named as the field. A GameObject field gets the bound object of its name; failing that,
		// it gets a new Text object under menu if its name starts with txt; otherwise it stays as
		// it was. Fields of other types are passed over. Text adds the new object to bound, so a
		// later script with a field of the same name gets that same object.
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			GameObject obj;
			if (field.FieldType == typeof(Sprite))
				field.SetValue(component, new Sprite(field.Name));
			else if (field.FieldType != typeof(GameObject))
				continue;
			else if (bound.TryGetValue(field.Name, out obj))
				field.SetValue(component, obj);
			else if (field.Name.StartsWith("txt"))
				field.SetValue(component, Text(field.Name, menu));
		}
	}
}
