// Host: builds the main scene and registers the prefabs, as Unity's scene and project assets would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EasyExcel;
using EasyExcelGenerated;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the main scene in code. Build creates the root objects and fills their fields through
/// Fill and Make, which build missing children, lists and assets depending on each field's type and
/// its "Class.field" key. It then registers every panel and pond-fish prefab with Resources. The
/// static sceneRoots list is live only while the scene roots are being filled.
/// </summary>
public static class MainScene
{
    // UI units per world unit is 100, as under a camera canvas: the pond's and hooks' world distances
    // (spawn jitter, the 1-unit hook ray) are in these world units.
    const float Scale = 0.01f;
    /// <summary>
    /// Sets the number of angler slots. Angler spaces them across x = -330 + 660*i/3, giving -330,
    /// -110, 110 and 330. Lock adds locks for slots 2 to 4 only.
    /// </summary>
    const int Anglers = 4;

    // Sizes of the scene lists the code indexes ("Class.field").
    static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        { "Knapsack.Box_List", 16 }, { "Pond_Control.Produce_Points", 3 }, { "FishingRod.Rod_Curve_Degree", 4 },
        { "HB_Withdraw_Panel.toggles", 6 }, { "GameManager.AudioClipArray", 9 }, { "Map_Prefabs.Fish_Images", 6 },
        { "Aquarium_Panel.fishTank_Prefabs", 30 }, { "BubblesControl.Bubbles", 3 }, { "CloudControl.Clouds", 2 },
        { "ShadowFish.Shadows", 2 }
    };

    // Set while the game runs (or by Build itself), never by the scene.
    static readonly HashSet<string> Skip = new HashSet<string>
    {
        "Knapsack.Current_Open", "PlayerControl.Troll_The_Fish", "GameManager.AutoMoveTrans", "GameManager.GuideMoveTrans",
        "Singn_Panel.Today_SignReward", "GuideView.rect", "GuideView.im", "FishScript.Pond_Width_Height",
        "People_Lock.The_Next_Lock", "Map_Panel.map_Prefab"
    };

    // Fields whose parent the code shows and hides: they get a holder named after the field.
    static readonly HashSet<string> Held = new HashSet<string>
    {
        "Fish_Manager.Bbule_01", "Fish_Manager.Bbule_02", "Main_UI.Loading_Img", "Main_UI.Double_Times_TXT",
        "Knapsack.Auto_Time_TXT", "Singn_Prefabs.TheMaxMoney", "TipPop.tipText", "TipPop_HB.tipText"
    };

    // Hidden until the code shows them.
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "Main_UI.Double_T2", "Main_UI.FishBoom_BeQuickly", "Main_UI.CanCash", "Main_UI.index_3",
        "Main_UI.Double_Times_TXT", "Knapsack.Auto_Effct", "Knapsack.Auto_T2", "Knapsack.Auto_Time_TXT",
        "Pop_Up_Panel.Finger", "Pop_Up_Panel.Point_Anim", "Pop_Up_Panel.Eff_Ident_tuowei", "Pond_Control.Figer_Dontmove_",
        "People_Lock.Figer_Dontmove", "PlayerControl.FishComing_Effct", "MystertiousBox.rmb_", "MystertiousBox.hb_",
        "Guide_Panel.Lead_UI", "Guide_Two.Lead_UI", "Guide_Two.Finger", "Guide_Two.Finger_2", "Singn_Panel.IsGetMask_Btn",
        "Singn_Prefabs.Type_Cash", "Singn_Prefabs.Type_HB", "Singn_Prefabs.Chose_Hint", "Singn_Prefabs.AlreadyGet",
        "Singn_Prefabs.Black_Mask", "Map_Prefabs.Chose_Scene_Btn", "Map_Panel.LoadingPanel", "Aquarium_Panel.pop_up",
        "FishTank_Prefabs.Fish_Img", "Task_Panel.Light", "RMB_Cash_Panel.Withdraw_condition", "RMB_Cash_Panel.GuideBg",
        "Toggle_Cash.Cash_Money_Third_Trans"
    };

    // Components a script finds on its own object.
    static readonly Dictionary<Type, Type[]> Beside = new Dictionary<Type, Type[]>
    {
        { typeof(GuideView), new[] { typeof(Image) } }, { typeof(Guide_Panel), new[] { typeof(Image) } },
        { typeof(DragScript), new[] { typeof(Image), typeof(Canvas) } }, { typeof(HB_Script), new[] { typeof(Image), typeof(Button) } },
        { typeof(TipPop_HB), new[] { typeof(Canvas) } }
    };

    /// <summary>
    /// IsGame rejects a namespace that equals one of these or starts with one plus a dot. For
    /// example, "UnityEngine.UI" is rejected through "UnityEngine.". Fill therefore only recurses
    /// into game scripts.
    /// </summary>
    static readonly string[] StubSpaces = { "UnityEngine", "Spine", "DG", "UniRx", "Obi", "PathologicalGames", "BayatGames", "EasyExcel" };

    /// <summary>
    /// Set at the start of Build and cleared before the panels and fish prefabs are made. Make
    /// matches Transform fields against these root names only while it is set, so panel and fish
    /// fields never link to scene roots.
    /// </summary>
    static List<Transform> sceneRoots;

    public static void Build()
    {
        // SceneManager's loads come back here: the old scene goes, the main scene is built again.
        Engine.SceneLoader = name => Build();
        Engine.Clear();
        Engine.BeginScene();
        sceneRoots = new List<Transform>();
        // Maps each root's type to its component. Make hands out the first entry whose type is
        // assignable to a field, so any field typed as, say, GameManager gets this one root.
        Dictionary<Type, Component> scene = new Dictionary<Type, Component>();

        // Script-execution order: Pond_Control.Start fills the fish list and pools that GameManager.Start spawns from.
        Pond_Control pond = Root<Pond_Control>(scene, 0, 0);
        pond.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 800);
        Fish_Manager fishManager = Root<Fish_Manager>(scene, 0, 0);
        GameManager gm = Root<GameManager>(scene, 0, 0);
        Main_UI mainUI = Root<Main_UI>(scene, 0, 0);
        // Root multiplies positions by Scale, so (0, -400) UI units puts the bag at (0, -4) world
        // units.
        Knapsack knapsack = Root<Knapsack>(scene, 0, -400);
        Root<Pop_Up_Panel>(scene, 0, 0);
        GM_UI gmUI = Root<GM_UI>(scene, 465, 0);
        UIRoot uiRoot = Root<UIRoot>(scene, 0, 0);
        // The same 720 x 1280 size Panel gives every panel prefab.
        uiRoot.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        Root<AudioManager>(scene, 0, 0);

        // All anglers are built before the locks, because each lock copies its angler's position
        // and points New_People at it.
        List<PlayerControl> anglers = new List<PlayerControl>();
        for (int i = 0; i < Anglers; i++)
            anglers.Add(Angler(i));
        List<People_Lock> locks = new List<People_Lock>();
        // Starts at 1 so the first angler has no lock. This makes People_Lock2, 3 and 4, and each
        // new lock is passed the previous one so it can set that lock's The_Next_Lock to itself.
        for (int i = 1; i < Anglers; i++)
            locks.Add(Lock(i + 1, anglers[i], locks.Count > 0 ? locks[locks.Count - 1] : null));

        Root<MystertiousBox>(scene, 500, 300);
        Root<Sence_Control>(scene, 0, 0);
        CloudControl clouds = Root<CloudControl>(scene, 0, 600);
        Root<BubblesControl>(scene, 0, 0);
        ShadowFish shadows = Root<ShadowFish>(scene, 0, 100);
        Root<MainGame>(scene, 0, 0);

        // Sky fish fall through the lake surface (spray).
        GameObject lake = Node("Lake", pond.transform, typeof(BoxCollider2D), typeof(AutoCollsionFull), typeof(LakeSurface));
        // The lake is tagged, positioned and sized by hand because Node only gives a 100 x 100
        // RectTransform. Its 1200 width matches the pond's.
        lake.tag = "Lake";
        lake.transform.localPosition = new Vector3(0, 340);
        lake.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 20);

        // FishBoom_Coming's clip ends in FishBoom_Anim on Main_UI, through AnimFinish_CallBack.
        GameObject coming = Node("FishBoom_Coming", mainUI.transform, typeof(Animator), typeof(AnimFinish_CallBack));
        AnimFinish_CallBack callBack = coming.GetComponent<AnimFinish_CallBack>();
        callBack.go = mainUI.transform;
        callBack.str = "FishBoom_Anim";
        // Adds a clip event at time 1 on the "IsShow" clip that calls CallBack on the object's
        // components. With go and str set above, that callback targets FishBoom_Anim on Main_UI.
        coming.GetComponent<Animator>().AddClipEvent("IsShow", 1f, "CallBack");
        mainUI.FishBoom_Coming = coming.GetComponent<Animator>();

        // These are set before the Fill pass. Fill leaves any non-null object or any list outside
        // Counts as it is, so these values survive it.
        gm.playerControls = anglers;
        // The scene's normal pace, as Fish_Boom_Method_One restores it after a boom.
        fishManager.Fish_Stamina = 0.5f;
        fishManager.playerControl = anglers[0];
        fishManager.people_Locks = locks;
        // Walks every root, including the anglers and locks, with the scene context at depth 0.
        // Angler fields filled earlier keep their values because Fill only sets what is null or
        // empty.
        foreach (Transform r in sceneRoots)
        {
            foreach (Component c in r.GetComponents<Component>())
            {
                if (IsGame(c.GetType()))
                    Fill(c, scene, 0);
            }
        }

        // Where the inspector put things: spawn points left, right and in the sky; a 4 x 4 bag.
        pond.Produce_Points[0].localPosition = new Vector3(-450, 200);
        pond.Produce_Points[1].localPosition = new Vector3(450, 200);
        pond.Produce_Points[2].localPosition = new Vector3(0, 500);
        for (int i = 0; i < knapsack.Box_List.Count; i++)
            knapsack.Box_List[i].localPosition = new Vector3(-150 + 100 * (i % 4), 150 - 100 * (i / 4));
        // Loops 2 times because Counts gives both Clouds and Shadows two entries. The first of
        // each goes left, the second right.
        for (int i = 0; i < 2; i++)
        {
            clouds.Clouds[i].localPosition = new Vector3(i == 0 ? -300 : 300, 0);
            shadows.Shadows[i].localPosition = new Vector3(i == 0 ? -200 : 200, 0);
        }
        // Adds a "Text" child under the advertising button, with a "Label" Text below it.
        Node("Label", Node("Text", gmUI.Advertising_Btn.transform).transform, typeof(Text));
        gmUI.Pro_Num.text = "0";

        // Cleared before the panels and fish are built, so Make no longer matches their Transform
        // fields to scene roots by name.
        sceneRoots = null;
        // Registers one prefab under "UI/<class name>" for each non-abstract UIBase subclass in
        // that assembly.
        foreach (Type t in typeof(UIBase).Assembly.GetTypes())
        {
            if (typeof(UIBase).IsAssignableFrom(t) && !t.IsAbstract)
                Resources.Register("UI/" + t.Name, Panel(t));
        }
        EEDataManager data = new EEDataManager();
        data.Load();
        List<All_Fish_Config> fishes = data.GetList<All_Fish_Config>();
        // Gives each configured fish a prefab under its F_Prefab_Name. Fish_ID is the row index
        // plus one, so the first row gets ID 1.
        for (int i = 0; i < fishes.Count; i++)
            Resources.Register("Prefabs/Fish_Prefabs/" + fishes[i].F_Prefab_Name, Fish(fishes[i].F_Prefab_Name, i + 1));
        Engine.EndScene();
    }

    /// <summary>
    /// Creates a root named after T with the type on it, scaled by 0.01 and placed at (x, y) times
    /// Scale. It records the root in sceneRoots, for the Fill pass, and in scene, for type lookups.
    /// A second root of the same type would replace the first in scene.
    /// </summary>
    static T Root<T>(Dictionary<Type, Component> scene, float x, float y) where T : Component
    {
        GameObject go = Node(typeof(T).Name, null, typeof(T));
        go.transform.localScale = Vector3.one * Scale;
        go.transform.localPosition = new Vector3(x, y) * Scale;
        sceneRoots.Add(go.transform);
        T c = go.GetComponent<T>();
        scene[typeof(T)] = c;
        return c;
    }

    // A UI object (RectTransform, 100 x 100) with the given components.
    static GameObject Node(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name);
        RectTransform rt = go.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(100, 100);
        // SetParent with false keeps the local values, so the new child stays 100 x 100 at local
        // zero under its parent.
        if (parent != null)
            go.transform.SetParent(parent, false);
        foreach (Type t in types)
            go.AddComponent(t);
        return go;
    }

    // Angler i: the rod swings the line down into the pond; its hook ray looks up 1 world unit (100 UI units).
    static PlayerControl Angler(int i)
    {
        // Slot 0 is at -330 and slot 3 at 330, so each step adds 220.
        float x = -330 + 660f * i / (Anglers - 1);
        // The first angler is named "PlayerControl", and the others "PlayerControl2" to
        // "PlayerControl4".
        GameObject go = Node(i == 0 ? "PlayerControl" : "PlayerControl" + (i + 1), null, typeof(PlayerControl));
        // A negative x scale mirrors the odd slots (1 and 3) horizontally.
        go.transform.localScale = new Vector3(i % 2 == 0 ? Scale : -Scale, Scale, Scale);
        go.transform.localPosition = new Vector3(x, 450) * Scale;
        sceneRoots.Add(go.transform);
        PlayerControl pc = go.GetComponent<PlayerControl>();
        pc.Anim = Node("Anim", go.transform, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
        pc.Anim.timeScale = 0.5f;
        pc.Bone10 = Node("Bone10", pc.Anim.transform).transform;
        pc.FishRod = Node("FishRod", go.transform, typeof(Image)).transform;
        pc.fishingRod = Node("fishingRod", pc.FishRod, typeof(SkeletonGraphic), typeof(FishingRod)).GetComponent<FishingRod>();
        // The line's last cast angle is -134 degrees: the holder turns that straight down.
        GameObject holder = Node("Line_Holder", pc.fishingRod.transform);
        holder.transform.localEulerAngles = new Vector3(0, 0, 134);
        Line_Script line = Node("Line_Up", holder.transform, typeof(Line_Script)).GetComponent<Line_Script>();
        line.GetComponent<RectTransform>().sizeDelta = new Vector2(2, 60);
        line.Origin_Up_Line = 300;
        line.player = pc;
        line.FishHook = Node("FishHook", line.transform, typeof(Image)).transform;
        line.FishHook.localPosition = new Vector3(0, -60);
        line.Bait = pc.Bait = Node("Bait", line.FishHook, typeof(Image)).transform;
        line.Rotate_FishHook = Node("Rotate_FishHook", line.FishHook).transform;
        // Four look points sit at the corners of a 120 x 80 box around the hook, in the order
        // (60,40), (-60,40), (-60,-40), (60,-40).
        float[] lx = { 60, -60, -60, 60 }, ly = { 40, 40, -40, -40 };
        for (int k = 0; k < 4; k++)
        {
            line.Look_Points.Add(Node("Look_Points" + k, line.FishHook).transform);
            line.Look_Points[k].localPosition = new Vector3(lx[k], ly[k]);
        }
        pc.fishingRod.Line_Up = line;
        pc.TextTrans = Node("TextTrans", go.transform, typeof(Image)).transform;
        pc.TextTrans.gameObject.SetActive(false);
        pc.Temp_Times = Node("Temp_Times", pc.TextTrans, typeof(Text)).GetComponent<Text>();
        pc.Stamina_BG_ = Node("Stamina_BG_", go.transform, typeof(Image), typeof(Canvas)).transform;
        pc.Stamina_Bar_ = Node("Stamina_Bar_", pc.Stamina_BG_, typeof(Image)).GetComponent<Image>();
        // A context holding only this angler. Any PlayerControl field on the angler, rod or line
        // resolves to this angler, not another slot's. Other missing references become new
        // children.
        Dictionary<Type, Component> own = new Dictionary<Type, Component> { { typeof(PlayerControl), pc } };
        Fill(pc, own, 0);
        Fill(pc.fishingRod, own, 0);
        Fill(line, own, 0);
        // Only the first angler starts active. The others wait with their locks.
        if (i > 0)
            go.SetActive(false);
        return pc;
    }

    // The lock of angler slot num (2, 3, ...): Lock_Btn is its first child and the hint the button's first child;
    // the lock's text sits under the button after the hint, so it goes with the button.
    static People_Lock Lock(int num, PlayerControl angler, People_Lock previous)
    {
        GameObject go = Node("People_Lock" + num, null, typeof(People_Lock));
        go.transform.localScale = Vector3.one * Scale;
        // The lock sits exactly where its angler stands, in world units, since both roots use the
        // same Scale.
        go.transform.localPosition = angler.transform.localPosition;
        sceneRoots.Add(go.transform);
        People_Lock pl = go.GetComponent<People_Lock>();
        pl.Lock_Btn = Node("Lock_Btn", go.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        Node("Hint", pl.Lock_Btn.transform, typeof(Image)).SetActive(false);
        pl.Lock_Num = num;
        // The unlock level grows by 5 per slot: slot 2 needs 5, slot 3 needs 10, slot 4 needs 15.
        pl.Level_Unlock = 5 * (num - 1);
        pl.New_People = angler.transform;
        if (previous != null)
            previous.The_Next_Lock = go.transform;
        pl.Content = Node("Content", pl.Lock_Btn.transform, typeof(Text)).GetComponent<Text>();
        // The text embeds Level_Unlock. Slot 3's label contains 10, for example.
        pl.Content.text = "合成" + pl.Level_Unlock + "级鱼解锁";
        return pl;
    }

    /// <summary>
    /// Returns true only for Component types outside the StubSpaces namespaces. A type with no
    /// namespace counts as "" and so passes the namespace check.
    /// </summary>
    static bool IsGame(Type t)
    {
        string ns = t.Namespace ?? "";
        foreach (string s in StubSpaces)
        {
            if (ns == s || ns.StartsWith(s + "."))
                return false;
        }
        return typeof(Component).IsAssignableFrom(t);
    }

    // Fills the null public / [SerializeField] fields the way the scene (or prefab) would.
    static void Fill(Component c, Dictionary<Type, Component> ctx, int depth)
    {
        // Stops before MonoBehaviour, and DeclaredOnly visits each field once, at the class that
        // declares it. A key therefore names the declaring class, which is how Counts, Skip, Held
        // and Hidden must spell it.
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Readonly fields, and private fields without [SerializeField], are left alone, as
                // the inspector would not set them.
                if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    continue;
                string key = t.Name + "." + f.Name;
                if (Skip.Contains(key))
                    continue;
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                // Only arrays and List<T> count as lists. Other generic collections fall through
                // every branch and stay untouched.
                Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                if (ft == typeof(string))
                {
                    if (v == null)
                        f.SetValue(c, "");
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
                {
                    // Uses Unity's null check, so a destroyed object is treated as missing and
                    // replaced.
                    if ((v as UnityEngine.Object) == null)
                        f.SetValue(c, Make(ft, f.Name, c.transform, ctx, depth, key));
                }
                else if (elem != null)
                {
                    // A non-null list is kept unless its key is in Counts and it is empty. An
                    // empty Knapsack.Box_List is therefore refilled with 16 slots. A null list
                    // with no count becomes a new empty list, since n stays 0.
                    if (v != null && (!Counts.ContainsKey(key) || ((ICollection)v).Count > 0))
                        continue;
                    int n;
                    Counts.TryGetValue(key, out n);
                    IList list = ft.IsArray ? (IList)Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < n; i++)
                    {
                        // Audio clips are named "clip0" to "clip8", matching AudioManager's lookup
                        // by name. Other elements get the field name plus the index, like
                        // "Box_List3". Every element shares the list's key for Template, Held and
                        // Hidden.
                        object e = Make(elem, elem == typeof(AudioClip) ? "clip" + i : f.Name + i, c.transform, ctx, depth, key);
                        if (ft.IsArray)
                            list[i] = e;
                        else
                            list.Add(e);
                    }
                    f.SetValue(c, list);
                }
            }
        }
    }

    /// <summary>
    /// Tries, in order: plain assets; a prefab for the key; a context component; a scene root with
    /// a matching name; and finally a newly built child under parent. Whatever this returns is what
    /// the field holds.
    /// </summary>
    static object Make(Type ft, string name, Transform parent, Dictionary<Type, Component> ctx, int depth, string key)
    {
        if (ft == typeof(Sprite))
            return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        if (ft == typeof(Texture2D))
            return new Texture2D(1, 1) { name = name };
        if (ft == typeof(Material) || ft == typeof(AudioClip))
        {
            // The true argument lets the non-public parameterless constructor be used. The name is
            // set afterwards so AudioManager can find clips by name.
            UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(ft, true);
            o.name = name;
            return o;
        }
        // Any other non-object type, and any Unity object that is neither a GameObject nor a
        // Component, gets null.
        if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
            return null;
        GameObject prefab = Template(key, name);
        if (prefab != null)
            return ft == typeof(GameObject) ? prefab : (object)prefab.GetComponent(ft);
        // The general base types are skipped here, because every context entry would match them.
        if (ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour))
        {
            foreach (KeyValuePair<Type, Component> kv in ctx)
            {
                if (ft.IsAssignableFrom(kv.Key))
                    return kv.Value;
            }
        }
        if (ft == typeof(Transform) && sceneRoots != null)
        {
            foreach (Transform r in sceneRoots)
            {
                // Compares names ignoring underscores and case, so a field "game_Manager" finds
                // the root "GameManager".
                if (string.Equals(r.name.Replace("_", ""), name.Replace("_", ""), StringComparison.OrdinalIgnoreCase))
                    return r;
            }
        }
        // A field reached more than six Fill levels deep gets null, which bounds recursion through
        // scripts that reference each other. UIBase panels and PathologicalGames types are also
        // left null.
        if (ft.IsAbstract || depth > 6 || typeof(UIBase).IsAssignableFrom(ft) || (ft.Namespace ?? "").StartsWith("PathologicalGames"))
            return null;
        if (Held.Contains(key))
        {
            // For a Held key, an Image holder named after the field is placed between parent and
            // the object. The object itself is then named "Image", or after its component type.
            parent = Node(name, parent, typeof(Image)).transform;
            name = ft == typeof(Transform) || ft == typeof(GameObject) ? "Image" : ft.Name;
        }
        GameObject go = Node(name, parent);
        if (Hidden.Contains(key))
            (Held.Contains(key) ? parent.gameObject : go).SetActive(false);
        if (ft == typeof(GameObject) || ft == typeof(Transform) || ft == typeof(RectTransform))
        {
            // Plain GameObject, Transform and RectTransform fields get an object carrying an
            // Image.
            go.AddComponent<Image>();
            return ft == typeof(GameObject) ? go : (object)go.transform;
        }
        return Add(go, ft, ctx, depth);
    }

    static Component Add(GameObject go, Type t, Dictionary<Type, Component> ctx, int depth)
    {
        // Game scripts are filled one level deeper with the same context. Library components are
        // added without filling.
        Component c = AddWithBeside(go, t);
        if (IsGame(t))
            Fill(c, ctx, depth + 1);
        return c;
    }

    static Component AddWithBeside(GameObject go, Type t)
    {
        Type[] beside;
        if (Beside.TryGetValue(t, out beside))
        {
            // Added before the script itself, so they are already on the object when the script
            // looks for them.
            foreach (Type b in beside)
                go.AddComponent(b);
        }
        return go.AddComponent(t);
    }

    // A panel prefab "UI/<Class>": the panel, a CanvasGroup and its filled fields.
    static GameObject Panel(Type t)
    {
        GameObject go = Node(t.Name, null);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        Dictionary<Type, Component> ctx = new Dictionary<Type, Component>();
        // The context holds only the panel, so the panel's own fields of its type resolve to
        // itself.
        ctx[t] = AddWithBeside(go, t);
        go.AddComponent<CanvasGroup>();
        Fill(ctx[t], ctx, 0);
        Task_Panel task = ctx[t] as Task_Panel;
        if (task != null)
        {
            // Three order cards; Slideshow moves the top one down to -341.16.
            for (int i = 0; i < 3; i++)
                Add(Node("Indent" + i, task.New_Tasks_Contents), typeof(Indent_Prefab), ctx, 0).transform.localPosition = new Vector3(0, 106.92f - 224.04f * i);
        }
        Map_Panel map = ctx[t] as Map_Panel;
        if (map != null)
        {
            // Five map cards with SceneID 0 to 4, each filled like a scene script.
            for (int i = 0; i < 5; i++)
            {
                GameObject card = Node("Map" + i, map.Content);
                card.AddComponent<Map_Prefabs>().SceneID = i;
                Fill(card.GetComponent<Map_Prefabs>(), ctx, 0);
            }
            // map_Prefab is in Skip, so Fill leaves it, and it is set here to the second card
            // (SceneID 1). This relies on Content having no children before the cards.
            map.map_Prefab = map.Content.GetChild(1).GetComponent<Map_Prefabs>();
        }
        HB_Withdraw_Panel withdraw = ctx[t] as HB_Withdraw_Panel;
        if (withdraw != null)
        {
            // The tiers' toggles belong to the panel's toggle group.
            foreach (Toggle_Cash tier in withdraw.toggles)
                tier.toggle_self.group = withdraw.toggleGroup;
        }
        ExplainUI explain = ctx[t] as ExplainUI;
        if (explain != null)
            Node("Line0", explain.Content, typeof(Text));
        Guide_Two two = ctx[t] as Guide_Two;
        if (two != null)
            Node("Hole", two.Black_Bg.transform, typeof(Image));
        Aquarium_Panel aquarium = ctx[t] as Aquarium_Panel;
        if (aquarium != null)
        {
            // The fish pond and Recttt are given the same 600 x 800 size.
            aquarium.Fish_Pond.sizeDelta = aquarium.Recttt.sizeDelta = new Vector2(600, 800);
            // The fish detail pop-up holds its image, texts and close button.
            foreach (Component part in new Component[] { aquarium.pop_Fish_Img, aquarium.pop_Describe, aquarium.pop_Close_Btn, aquarium.Title_TXT, aquarium.RMB_Money })
                part.transform.SetParent(aquarium.pop_up, false);
        }
        return go;
    }

    // The prefab a field holds (a template outside the scene), or null when the field is a scene object.
    static GameObject Template(string key, string name)
    {
        GameObject go;
        // A fresh, empty context for each template, so a template's fields never resolve to a
        // scene component through it.
        Dictionary<Type, Component> ctx = new Dictionary<Type, Component>();
        switch (key)
        {
            case "Knapsack.BoxPrefabs":
                go = Node(name, null);
                // The bag item carries the "goods" tag. DragScript and HB_Script are added through
                // Add, so their companion components and fields are filled too.
                go.tag = "goods";
                Add(go, typeof(DragScript), ctx, 0);
                break;
            case "Knapsack.HB_Prefabs":
                go = Node(name, null);
                Add(go, typeof(HB_Script), ctx, 0);
                break;
            case "Pond_Control.Fish_Particle_Per":
            case "Pond_Control.FishBoom_Prefabs":
            case "Fish_Manager.Spray_Prefab":
                go = Node(name, null, typeof(ParticleSystem), typeof(ParticleControl));
                break;
            case "Pop_Up_Panel.HB_Cion_Pre":
            case "Pop_Up_Panel.RMB_Cion_Pre":
            case "Pop_Up_Panel.Game_Cion_Pre":
            case "Pop_Up_Panel.Pig_Cion_Pre":
            case "Pop_Up_Panel.Game_Cion_Aquarium":
            case "Pop_Up_Panel.Game_Cion_Aquarium_02":
                go = Node(name, null, typeof(Image));
                // Each coin image carries an inactive "Arrive" child.
                Node("Arrive", go.transform, typeof(Image)).SetActive(false);
                break;
            case "Pop_Up_Panel.Rod_Fly":
                go = Node(name, null, typeof(Image));
                break;
            case "Singn_Panel.Singn_Prefabs":
                // The claim animation ends in Remove_Canvas on the card.
                go = Node(name, null, typeof(Animator));
                // At time 1 on "IsShow", the event calls Remove_Canvas on the card.
                go.GetComponent<Animator>().AddClipEvent("IsShow", 1f, "Remove_Canvas");
                Singn_Prefabs day = go.AddComponent<Singn_Prefabs>();
                day.Ani = go.GetComponent<Animator>();
                // The card is its own context before Fill, so Singn_Prefabs-typed fields point at
                // this card.
                ctx[typeof(Singn_Prefabs)] = day;
                Fill(day, ctx, 0);
                break;
            case "Aquarium_Panel.Fish_Prefabs":
                go = Node(name, null);
                go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 60);
                FishInTank_Script tank = go.AddComponent<FishInTank_Script>();
                tank.Anim = Node("Anim", go.transform, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
                // The tank fish measures itself through its own 100 x 60 RectTransform.
                tank.Fish_Width_Height = go.GetComponent<RectTransform>();
                break;
            default:
                return null;
        }
        // The key becomes the path. For example, "Knapsack.BoxPrefabs" is registered as
        // "Prefabs/Knapsack/BoxPrefabs".
        Resources.Register("Prefabs/" + key.Replace('.', '/'), go);
        return go;
    }

    // A pond fish prefab: the children FishScript finds, and the Cube it is seen by (BoxCollider on layer Fish).
    static GameObject Fish(string name, int id)
    {
        // The 2D collider matches the fish's 100 x 60 UI size.
        GameObject go = Node(name, null, typeof(BoxCollider2D));
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 60);
        go.GetComponent<BoxCollider2D>().size = new Vector2(100, 60);
        FishScript fish = go.AddComponent<FishScript>();
        fish.Fish_ID = id;
        fish.Fish_Width_Height = go.GetComponent<RectTransform>();
        fish.Anim = Node("Anim", go.transform, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
        fish.Anim.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 60);
        GameObject cube = Node("Cube", go.transform, typeof(BoxCollider));
        // The 3D Cube child sits on the "Fish" layer, with a 100-deep box collider covering the
        // same 100 x 60 face.
        cube.layer = LayerMask.NameToLayer("Fish");
        cube.GetComponent<BoxCollider>().size = new Vector3(100, 60, 100);
        fish.Cube = cube.transform;
        fish.Stamina_BG = Node("Bar_BG", go.transform, typeof(Canvas)).transform;
        // The stamina bars sit 60 UI units above the fish. The Debuff particles hang under the
        // main bar.
        fish.Stamina_BG.localPosition = new Vector3(0, 60);
        fish.Stamina_Bar = Node("Bar", fish.Stamina_BG, typeof(Image)).GetComponent<Image>();
        fish.Yellow_Bar = Node("Yellow_Bar", fish.Stamina_BG, typeof(Image)).GetComponent<Image>();
        fish.Debuff = Node("warm", fish.Stamina_Bar.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        fish.TextTrans = Node("Talk", go.transform, typeof(Image)).transform;
        fish.TextTrans.gameObject.SetActive(false);
        fish.TalkText = Node("Text", fish.TextTrans, typeof(Text)).GetComponent<Text>();
        // Fill runs last, with only this fish in context, so it only creates what was not set
        // above.
        Fill(fish, new Dictionary<Type, Component> { { typeof(FishScript), fish } }, 0);
        return go;
    }
}
