// The four scenes the game loads (0 splash, 1 menu, 2 game, 3 store), built in code from the real
// scripts of src/ as a scene file would hold them: every public field a script reads is set here.
// Art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder only creates objects, adds components and sets public fields and active flags;
/// nothing here calls a script's own methods.
/// </summary>
public static class Scenes
{
    /// <summary>Assets shared by every scene, as project assets are.</summary>
    static class Assets
    {
        /// <summary>
        /// Assets is a static class, so each list and material is made once per process, and every
        /// scene load gets the same instances; Names("Truck_Skin_", 3) gives Truck_Skin_1 to
        /// Truck_Skin_3.
        /// </summary>
        public static readonly List<Texture> Truck_Skins = Names("Truck_Skin_", 3).Select(n => new Texture { name = n }).ToList();
        /// <summary>
        /// There are three colours and three skins, one for each of the three prices per vehicle
        /// that the store is given.
        /// </summary>
        public static readonly List<Color> Excavator_Colors = new List<Color> { Color.yellow, Color.red, Color.gray };
        public static readonly Material Excavator_Body = Mat("Excavator_Body");
        public static readonly Material[] Excavator_Parts = Names("Excavator_Part_", 3).Select(Mat).ToArray();
        /// <summary>
        /// Thirty skies, as many as the missions built in Game, all handed to Weather_System.
        /// </summary>
        public static readonly List<Material> Skies = Names("Sky_", 30).Select(Mat).ToList();
        public static readonly Sprite Audio_ON = new Sprite { name = "Audio_ON" }, Audio_OFF = new Sprite { name = "Audio_OFF" };
    }

    /// <summary>
    /// Numbering starts at 1, so Names("Lock_", 30) yields Lock_1 through Lock_30.
    /// </summary>
    static IEnumerable<string> Names(string prefix, int count) { return Enumerable.Range(1, count).Select(i => prefix + i); }
    static Material Mat(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

    /// <summary>
    /// Program loads index 0 straight after this call, so registration has to come first.
    /// </summary>
    public static void Register()
    {
        Host.Register(0, Splash);
        Host.Register(1, Menu);
        Host.Register(2, Game);
        Host.Register(3, Store);
    }

    /// <summary>
    /// Parent, position, scale and tag are applied before SetActive, so an object built inactive
    /// still gets them. A scale of (0, 0, 0) is the default and means no scale was given, so the
    /// object keeps its own scale, and a zero scale cannot be requested.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true, string tag = null, Vector3 position = default, Vector3 scale = default)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent);
        go.transform.localPosition = position;
        if (scale != default) go.transform.localScale = scale;
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// UI objects carry a RectTransform and get no position, scale or tag.
    /// </summary>
    static GameObject Ui(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component { return Ui(name, parent, active).AddComponent<T>(); }
    /// <summary>
    /// Part makes a named child at a local position and returns the one component it adds; wheels,
    /// lights, sounds and renderers are all built this way.
    /// </summary>
    static T Part<T>(string name, Transform parent, Vector3 position = default) where T : Component { return Go(name, parent, position: position).AddComponent<T>(); }

    static Blink_Script Blink(string name, Transform parent)
    {
        // The blinker's colours range from full red (Max_Col) to red at 0.2 alpha (Min_Col), with
        // clear as Col_Blank and a speed of 5.
        var bs = Ui<Image>(name, parent).gameObject.AddComponent<Blink_Script>();
        bs.Max_Col = Color.red; bs.Min_Col = new Color(1, 0, 0, 0.2f); bs.Col_Blank = Color.clear; bs.Speed = 5;
        return bs;
    }

    public static void Splash()
    {
        var splash = Go("Splash");
        splash.AddComponent<Splash_Scene>();
        splash.AddComponent<Never_Sleep>();

        var lm = Ui("Loading_Manager");
        var LM = lm.AddComponent<Loading_Manager>();
        // Loading_Manager's three screens are its own children, and only Loading_Screen starts
        // active.
        LM.Loading_Screen = Ui("Loading_Screen", lm.transform);
        LM.Black_Screen = Ui("Black_Screen", lm.transform, false);
        LM.Button_Screen = Ui("Button_Screen", lm.transform, false);
        lm.AddComponent<Ad>().BannerOnStart = true;
        lm.AddComponent<Dont_Destroy>();

        var iap = Go("IAP");
        iap.AddComponent<InitializeIAP>();
        iap.AddComponent<Unity_IAP>();
        iap.AddComponent<DontDestroy_OnLOad>();
    }

    public static void Menu()
    {
        // Each scene makes its own GAV4 object and hands it to every script there that logs
        // analytics.
        var GAV4 = Go("GAV4").AddComponent<GoogleAnalyticsV4>();
        var canvas = Ui("Canvas_Menu");
        canvas.AddComponent<Show_Ad>();
        var AC = canvas.AddComponent<AnalyticsCode>();
        // The menu's AnalyticsCode is set to manual with a screen name; the game's copy gets only
        // the analytics object.
        AC.isManual = true; AC.Screen_Name = "Main Menu"; AC.googleAnalytics = GAV4;

        var MM = Ui<Main_Menu>("Main_Menu", canvas.transform);
        MM.GAV4 = GAV4;
        MM.Loading_Screen = Ui("Loading_Screen", canvas.transform, false);
        MM.Panel_Main_Menu = Ui("Panel_Main_Menu", canvas.transform);
        var play = Ui<Button_Blink>("Button_Play", MM.Panel_Main_Menu.transform);
        play.Max_Scale = 1.15f; play.Interval = 0.5f; play.Speed = 4;
        MM.Panel_Level_Selection = Ui("Panel_Level_Selection", canvas.transform);
        // Panel_Levels is a child of Panel_Level_Selection, so the 30 lock images sit under it and
        // go inactive with it.
        MM.Panel_Levels = Ui("Panel_Levels", MM.Panel_Level_Selection.transform).transform;
        MM.Img_Locks = Names("Lock_", 30).Select(n => Ui<Image>(n, MM.Panel_Levels)).ToList();
        // Poss holds 30 offsets, 120 apart and starting at 0: index 1 is -120, index 3 is -360 and
        // index 29 is -3480.
        MM.Poss = Enumerable.Range(0, 30).Select(i => -120f * i).ToList();
        // Help and Exit start inactive, so GameObject.Find, which Program uses for its commands,
        // cannot reach them until something activates them.
        MM.Panel_Help = Ui("Panel_Help", canvas.transform, false);
        MM.Panel_Exit = Ui("Panel_Exit", canvas.transform, false);

        var AM = Ui<Audio_Manager>("Audio_Manager", canvas.transform);
        AM.gameObject.AddComponent<AudioSource>();
        AM.Image_Button = Ui<Image>("Image_Button", AM.transform);
        AM.Audio_ON = Assets.Audio_ON; AM.Audio_OFF = Assets.Audio_OFF;

        Ui<More_Games_Click>("Button_More_Games", canvas.transform).googleAnalytics = GAV4;
        Ui<Check_No_Ads>("Button_No_Ads", canvas.transform);
        Ui<Check_All_Levels>("Button_All_Levels", canvas.transform);
        var offers = Ui("Offers", canvas.transform);
        // Each offer script gets a one-item list holding its own offer object, a child of Offers.
        offers.AddComponent<Disable_All_No_Ads>().AB = new List<GameObject> { Ui("Offer_No_Ads", offers.transform) };
        offers.AddComponent<Disable_All_Unlock_All>().AB = new List<GameObject> { Ui("Offer_Unlock_All", offers.transform) };
    }

    public static void Game()
    {
        var GAV4 = Go("GAV4").AddComponent<GoogleAnalyticsV4>();
        Go("Weather_System").AddComponent<Weather_System>().Mat_Sky = Assets.Skies;
        var AC = Go("AnalyticsCode").AddComponent<AnalyticsCode>();
        AC.googleAnalytics = GAV4;
        Ui("Canvas_InGameUI").AddComponent<Show_Ad>();

        // The canvases of UI_Manager, Game_Manager and Input_Control.
        var inGame = Ui("Canvas_In_Game");
        var fuelSlider = Ui<Slider>("S_Fuel", inGame.transform);
        var speedText = Ui<Text>("T_Speed", inGame.transform);
        // One fuel blinker instance is shared by Fuel_Manager (FM.BS) and Game_Manager (GM.BS), so
        // a change made through one is seen by the other; Health_Blink goes to Health_Manager
        // only.
        var fuelBlink = Blink("Fuel_Blink", inGame.transform);
        var healthBar = Ui<Image>("Health_Bar", inGame.transform);
        var healthBlink = Blink("Health_Blink", inGame.transform);
        var notif = Ui<Text>("T_Mission_Notif", inGame.transform);
        var controls = Ui("Canvas_Controls");
        var pause = Ui("Canvas_Pause");
        var win = Ui("Canvas_Win");
        var lose = Ui("Canvas_Lose");
        // The result texts, empty until a win or a loss writes them, stand where both screens show them.
        var result = Ui("Canvas_Result");
        var totalMoney = Ui<Text>("T_Total_Money", result.transform);
        var reward = Ui<Text>("T_Current_Reward", result.transform);
        // Canvas_Loading starts inactive, and its Canvas_Control points at the win canvas;
        // UI_Manager also receives it as Canvas_Loading.
        var loading = Ui("Canvas_Loading", null, false);
        loading.AddComponent<Canvas_Control>().TargetCanvas = win;
        var inputTruck = Ui("Canvas_Input_Truck");
        var inputExcavator = Ui("Canvas_Input_Excavator");
        // Each lever is a Scrollbar under the excavator input canvas, starting at 0.5, the middle
        // of its 0 to 1 range, and Program's drag command moves it.
        Scrollbar Lever(string n) { var s = Ui<Scrollbar>(n, inputExcavator.transform); s.value = 0.5f; return s; }
        var arm = Lever("S_Arm"); var body = Lever("S_Body"); var wrist = Lever("S_Wrist");
        var handbrakes = Ui<Image>("Handbrakes", inputExcavator.transform).gameObject;
        // Each prompt is a root panel, built inactive, with a Buttons child holding Yes and No;
        // the fuel and health prompts both have children named Yes and No, so a name alone does
        // not tell them apart.
        GameObject Prompt(string n)
        {
            var panel = Ui(n, null, false);
            var buttons = Ui("Buttons", panel.transform);
            Ui("Yes", buttons.transform);
            Ui("No", buttons.transform);
            return panel;
        }
        var brief = Ui("Canvas_Brief");
        // Mission_Brief sits two levels down, under Canvas_Brief and Panel_Brief, with its title
        // and description texts as its own children.
        var MB = Ui<Mission_Brief>("MB", Ui("Panel_Brief", brief.transform).transform);
        MB.T_Title = Ui<Text>("T_Title", MB.transform);
        MB.T_Description = Ui<Text>("Text_Description", MB.transform);

        // The main camera and the scripts that the others find on it.
        var cam = Go("Main_Camera", tag: "MainCamera", position: new Vector3(0, 10, -20));
        cam.AddComponent<Camera>();
        var CP = cam.AddComponent<Camera_Positions>();
        var templates = Go("Camera_Templates");
        // Templates sit under Camera_Templates at (0, back/3, -back): back 12 gives (0, 4, -12),
        // back 18 gives (0, 6, -18) and back 6 gives (0, 2, -6). Each vehicle kind gets three of
        // them.
        Transform Template(string n, float back) { return Go(n, templates.transform, position: new Vector3(0, back / 3, -back)).transform; }
        CP.Excavator_1 = Template("Excavator_1", 12); CP.Excavator_2 = Template("Excavator_2", 18); CP.Excavator_3 = Template("Excavator_3", 4);
        CP.Dumpster_1 = Template("Dumpster_1", 14); CP.Dumpster_2 = Template("Dumpster_2", 20); CP.Dumpster_3 = Template("Dumpster_3", 6);
        CP.Doser_1 = Template("Doser_1", 12); CP.Doser_2 = Template("Doser_2", 18); CP.Doser_3 = Template("Doser_3", 5);
        CP.Forklift_1 = Template("Forklift_1", 10); CP.Forklift_2 = Template("Forklift_2", 15); CP.Forklift_3 = Template("Forklift_3", 4);
        // Pos_Storage is a child of the camera at its local origin and carries both NullParent and
        // the ring of positions built next.
        CP.Pos_Storage = Go("Pos_Storage", cam.transform);
        CP.Pos_Storage.AddComponent<NullParent>();
        // Eight points on a ring of radius 25 at height 6, 45 degrees apart: i = 0 gives (0, 6,
        // 25), i = 2 turns 90 degrees to (25, 6, 0), and i = 4 gives (0, 6, -25). They are named
        // Pos_1 to Pos_8.
        CP.Pos_Storage.AddComponent<Positions_Array>().Pos = Enumerable.Range(0, 8)
            .Select(i => Go("Pos_" + (i + 1), CP.Pos_Storage.transform, position: Quaternion.Euler(0, 45 * i, 0) * new Vector3(0, 6, 25)).transform).ToList();
        var CF = cam.AddComponent<Camera_Follower>();
        CF.Speed_Movement = 5; CF.Speed_Rotation = 3;
        // Cam_LookAt is added disabled, unlike the camera's other scripts.
        cam.AddComponent<Cam_LookAt>().enabled = false;
        var FM = cam.AddComponent<Fuel_Manager>();
        FM.Generic_Consumption = 0.002f; FM.S_Fuel = fuelSlider; FM.BS = fuelBlink; FM.T_Speed = speedText;
        var HM = cam.AddComponent<Health_Manager>();
        HM.Health_Bar = healthBar; HM.Damage_Amount = 20; HM.BS = healthBlink;
        // The crash sound is a child of the camera, not of a vehicle.
        HM.Sound_Crash = Part<AudioSource>("Sound_Crash", cam.transform);
        var GM = cam.AddComponent<Game_Manager>();
        // The fuel and health prompts and their reward objects are root objects built inactive,
        // outside every canvas.
        GM.Panel_Fuel = Prompt("Panel_Fuel"); GM.Panel_Health = Prompt("Panel_Health");
        GM.Reward_Fuel = Ui("Reward_Fuel", null, false); GM.Reward_Health = Ui("Reward_Health", null, false);
        GM.BS = fuelBlink; GM.T_Mission_Notif = notif;
        GM.Instruction1 = Ui("Instruction1"); GM.Instruction2 = Ui("Instruction2");
        // The minimap camera stands 100 up, the same value its Map_Follower gets as Height. It has
        // no MainCamera tag, so Camera.main still finds the main camera.
        var mapCam = Go("MF", position: new Vector3(0, 100, 0));
        mapCam.AddComponent<Camera>();
        GM.MF = mapCam.AddComponent<Map_Follower>();
        GM.MF.Height = 100;
        // UI_Manager receives the canvases built above and the two result texts, which sit under
        // Canvas_Result rather than under the win or lose canvas.
        var UI = cam.AddComponent<UI_Manager>();
        UI.Canvas_In_Game = inGame; UI.Canvas_Controls = controls; UI.Canvas_Pause = pause;
        UI.Canvas_Win = win; UI.Canvas_Lose = lose; UI.Canvas_Loading = loading;
        UI.GAV4 = GAV4; UI.T_Total_Money = totalMoney; UI.T_Current_Reward = reward;
        var IC = cam.AddComponent<Input_Control>();
        IC.Canvas_Input_Truck = inputTruck; IC.Canvas_Input_Excavator = inputExcavator;
        // Input_Control gets the three levers, the brief, the handbrake image and both input
        // canvases, and both canvases start active.
        IC.S_Arm = arm; IC.S_Body = body; IC.S_Wrist = wrist; IC.MB = MB; IC.Handbrakes = handbrakes;
        cam.AddComponent<Navigation_Arrow>();
        var BD = cam.AddComponent<Blocking_Detector>();
        // The see-through colour is white at 0.3 alpha, and the default colour is plain white.
        BD.Trans_Color = new Color(1, 1, 1, 0.3f); BD.defaultColor = Color.white;
        BD.defaultShader = Shader.Find("Standard"); BD.transShader = new Material(Shader.Find("Transparent"));

        // The environment, spawned once per run and kept, with props the camera can see through.
        var env = Go("Environment", active: false);
        env.AddComponent<Dont_Destroy>();
        for (int i = 0; i < 3; i++)
        {
            // Three props tagged Props, 8 apart in x at z 60: i = 0 stands at (-8, 1, 60) and i =
            // 2 at (8, 1, 60), each scaled by 4.
            var prop = Go("Prop_" + (i + 1), env.transform, tag: "Props", position: new Vector3(-8 + 8 * i, 1, 60), scale: new Vector3(4, 4, 4));
            prop.AddComponent<Renderer>(); prop.AddComponent<Collider>(); prop.AddComponent<Reset_Visibility>();
        }
        var IE = Go("Instantiate_Environment").AddComponent<Instantiate_Environment>();
        IE.GO = env; IE.Pos = Go("Environment_Pos").transform;
        var marker = Go("Marker", position: new Vector3(0, 3, 120)).AddComponent<YAnimator>();
        marker.yOffset = 1; marker.speed = 2;

        Traffic();

        // One mission a level: levels 1, 2 and the odd levels an excavator (with a dumpster truck), the
        // other even levels a truck.
        var MMgr = cam.AddComponent<Mission_Manager>();
        // Mission_Manager.Awake relies on this list order: Missions[n - 1] is Mission_n, so a
        // saved Selected_Level of 5 activates Mission_5.
        MMgr.Missions = new List<GameObject>();
        for (int n = 1; n <= 30; n++)
        {
            // Every mission is built inactive, so the only one present is the one Mission_Manager
            // activates.
            var mission = Go("Mission_" + n, active: false);
            var data = mission.AddComponent<My_Mission_Data>();
            // A win pays 500 + 100 n, so level 1 pays 600 and level 30 pays 3500; a loss always
            // pays 200.
            data.MissionNumber = n; data.RewardWin = 500 + 100 * n; data.RewardLose = 200;
            // This makes 16 dig missions (1, 2, 3, 5, ... 29) and 14 delivery missions (4, 6, ...
            // 30).
            bool dig = n == 2 || n % 2 == 1;
            data.Title = (dig ? "Dig and load " : "Deliver the load ") + n;
            data.mBrief = dig ? "Dig the sand with the excavator and load the dumpster." : "Drive the dumpster to the site without running out of fuel.";
            data.myTargets = new List<Transform> { Go("Target_" + n, mission.transform, position: new Vector3(0, 0, 150)).transform };
            // Set_Tr cycles through 1 to 3: n = 1 gives 2, n = 2 gives 3 and n = 3 gives 1.
            mission.AddComponent<Set_Tr>().Number = 1 + n % 3;
            // In dig missions the truck stands at x 10 and the excavator at x -10; delivery
            // missions put the truck at the mission's origin, where its target lies 150 ahead in
            // z.
            data.TS = Truck(mission.transform, dig ? new Vector3(10, 0, 0) : Vector3.zero);
            if (dig) data.EM = Excavator(mission.transform);
            MMgr.Missions.Add(mission);
        }
    }

    /// <summary>
    /// The out parameters write the four renderers straight into the caller's fields, so trucks and
    /// excavators build their lights the same way.
    /// </summary>
    static void Lights(Transform parent, out Renderer L, out Renderer R, out Renderer BL, out Renderer BR)
    {
        L = Part<Renderer>("Indicator_L", parent); R = Part<Renderer>("Indicator_R", parent);
        BL = Part<Renderer>("Break_Light_L", parent); BR = Part<Renderer>("Break_Light_R", parent);
    }

    /// <summary>
    /// Each WheelCollider gets a Wheel_Mesh child whose Wheel_Rotation points back at it.
    /// </summary>
    static WheelCollider Wheel(string name, Transform parent, Vector3 position)
    {
        var wc = Part<WheelCollider>(name, parent, position);
        Part<Wheel_Rotation>("Wheel_Mesh", wc.transform).Relevent_WC = wc;
        return wc;
    }

    static Truck_Simulator Truck(Transform mission, Vector3 position)
    {
        var go = Go("Dumpster_Truck", mission, tag: "Player_Vehicle", position: position, scale: new Vector3(3, 3, 8));
        go.AddComponent<Rigidbody>().mass = 14000;
        go.AddComponent<Collider>();
        go.AddComponent<OnEnable_Enable>();
        var TS = go.AddComponent<Truck_Simulator>();
        // Truck_Simulator is added disabled, as Excavator_Movement is, while OnEnable_Enable on
        // the same object stays enabled.
        TS.enabled = false;
        // The wheels sit 1.5 to each side and 3 forward or back, in the truck's local units.
        TS.WC_FL = Wheel("WC_FL", go.transform, new Vector3(-1.5f, 0, 3)); TS.WC_FR = Wheel("WC_FR", go.transform, new Vector3(1.5f, 0, 3));
        TS.WC_RL = Wheel("WC_RL", go.transform, new Vector3(-1.5f, 0, -3)); TS.WC_RR = Wheel("WC_RR", go.transform, new Vector3(1.5f, 0, -3));
        TS.Turn_Angle = 30; TS.Turn_Speed = 60; TS.Engine_Torque = 50; TS.StartAfter = 0.5f;
        TS.COG = Go("COG", go.transform, position: new Vector3(0, -0.5f, 0)).transform;
        TS.Cam_Position = Go("Cam_Position", go.transform).transform;
        TS.Reverse_Sound = Part<AudioSource>("Reverse_Sound", go.transform);
        TS.Engine_Sound = Part<AudioSource>("Engine_Sound", go.transform);
        TS.Start_Engine = Part<AudioSource>("Start_Engine", go.transform);
        Lights(go.transform, out TS.Indicator_L, out TS.Indicator_R, out TS.Break_Light_L, out TS.Break_Light_R);
        TS.Col_Red_ON = Color.red; TS.Col_Red_OFF = new Color(0.3f, 0, 0); TS.Col_Indicator_ON = Color.yellow; TS.Col_Indicator_OFF = Color.gray;
        var SC = go.AddComponent<Set_Color_Truck>();
        // The body renderer and the three shared skins go to Set_Color_Truck.
        SC.Obj_Truck = Part<Renderer>("Truck_Body", go.transform); SC.T_Truck = Assets.Truck_Skins;
        return TS;
    }

    static Excavator_Movement Excavator(Transform mission)
    {
        var go = Go("Excavator", mission, tag: "Player_Vehicle", position: new Vector3(-10, 0, 0), scale: new Vector3(4, 4, 6));
        go.AddComponent<Rigidbody>().mass = 17500;
        go.AddComponent<Collider>();
        go.AddComponent<OnEnable_Enable>();
        var ES = go.AddComponent<Excavator_Simulator>();
        // Body, arm and wrist are nested, so turning the body carries the arm and wrist, and
        // moving the arm carries the wrist.
        ES.Part_Body = Go("Part_Body", go.transform, position: new Vector3(0, 1.5f, 0)).transform;
        ES.Part_Arm = Go("Part_Arm", ES.Part_Body, position: new Vector3(0, 1, 1)).transform;
        ES.Part_Wrist = Go("Part_Wrist", ES.Part_Arm, position: new Vector3(0, 0, 4)).transform;
        // Each limit is an empty transform that holds nothing but its X Euler angle.
        Transform Limit(string n, float x) { var t = Go(n, go.transform).transform; t.localEulerAngles = new Vector3(x, 0, 0); return t; }
        // A Min_Arm of 340 is -20 degrees in the 0 to 360 range, so the arm limits run from 20
        // below zero to 50 above it; the wrist limits run from 10 to 80.
        ES.Max_Arm = Limit("Max_Arm", 50); ES.Min_Arm = Limit("Min_Arm", 340);
        ES.Max_Wrist = Limit("Max_Wrist", 80); ES.Min_Wrist = Limit("Min_Wrist", 10);
        ES.Arm_Speed = 30; ES.Wrist_Speed = 40; ES.Body_Speed = 20;
        ES.Sound_Start = Part<AudioSource>("Sound_Start", go.transform);
        ES.Sound_End = Part<AudioSource>("Sound_End", go.transform);
        ES.Sound_InMove = Part<AudioSource>("Sound_InMove", go.transform);
        // Excavator_Simulator stays enabled, while Excavator_Movement is added disabled.
        var EM = go.AddComponent<Excavator_Movement>();
        EM.enabled = false;
        EM.WC_FL = Wheel("WC_FL", go.transform, new Vector3(-2, 0, 2)); EM.WC_FR = Wheel("WC_FR", go.transform, new Vector3(2, 0, 2));
        EM.WC_RL = Wheel("WC_RL", go.transform, new Vector3(-2, 0, -2)); EM.WC_RR = Wheel("WC_RR", go.transform, new Vector3(2, 0, -2));
        EM.Turn_Angle = 25; EM.Turn_Speed = 40; EM.Engine_Torque = 50; EM.StartAfter = 0.5f;
        EM.COG = Go("COG", go.transform, position: new Vector3(0, -0.5f, 0)).transform;
        EM.Cam_Position = Go("Cam_Position", go.transform).transform;
        EM.Reverse_Sound = Part<AudioSource>("Reverse_Sound", go.transform);
        EM.Engine_Sound = Part<AudioSource>("Engine_Sound", go.transform);
        EM.Start_Engine = Part<AudioSource>("Start_Engine", go.transform);
        Lights(go.transform, out EM.Indicator_L, out EM.Indicator_R, out EM.Break_Light_L, out EM.Break_Light_R);
        EM.Col_Red_ON = Color.red; EM.Col_Red_OFF = new Color(0.3f, 0, 0); EM.Col_Indicator_ON = Color.yellow; EM.Col_Indicator_OFF = Color.gray;
        EM.Col_HB_ON = Color.red; EM.Col_HB_OFF = Color.white;
        go.AddComponent<Excavator_Belt>().Belts = Part<Renderer>("Belts", go.transform);
        var SC = go.AddComponent<Set_Color_Excavator>();
        // The body renderer gets the single body material, and the cabin, under Part_Body, gets
        // the three part materials; both are the same Material instances the store's turntable
        // models receive.
        SC.Excavator_1 = Part<Renderer>("Excavator_Body", go.transform);
        SC.Excavator_1.sharedMaterial = Assets.Excavator_Body;
        SC.Excavator_2 = Part<Renderer>("Excavator_Cabin", ES.Part_Body);
        SC.Excavator_2.sharedMaterials = Assets.Excavator_Parts;
        SC.Col_Excavator = Assets.Excavator_Colors;
        return EM;
    }

    /// <summary>
    /// An AI car on a looping spline whose first leg crosses the way ahead of the vehicles' start,
    /// indicator zones on its way, and a body pulled to the spline.
    /// </summary>
    static void Traffic()
    {
        // The five nodes trace a rectangle from x -80 to 40 and z 10 to 90, and the fifth repeats
        // the first to close the loop; the first leg runs along z 10 from x -80 to 40.
        var spline = Go("Spline").AddComponent<Spline>();
        spline.Nodes = new[] { new Vector3(-80, 0, 10), new Vector3(40, 0, 10), new Vector3(40, 0, 90), new Vector3(-80, 0, 90), new Vector3(-80, 0, 10) }
            .Select((p, i) => Go("Node_" + (i + 1), spline.transform, position: p).transform).ToList();
        // The car starts on Node_1, at (-80, 0, 10).
        var car = Go("AI_Car", tag: "AI_Vehicle", position: new Vector3(-80, 0, 10), scale: new Vector3(2, 2, 4));
        car.AddComponent<Collider>();
        var SA = car.AddComponent<SplineAnimator>();
        SA.spline = spline; SA.wrapMode = WrapMode.Loop;
        var AI = car.AddComponent<AI_Movement>();
        AI.Max_Speed = 10; AI.Ray_Length = 15; AI.brake_speed = 0.02f; AI.Blink_Delay = 0.4f;
        // Two ray origins, half a unit to either side of centre and 1.5 forward.
        AI.Ray_Pos_1 = Go("Ray_Pos_1", car.transform, position: new Vector3(-0.5f, 0, 1.5f)).transform;
        AI.Ray_Pos_2 = Go("Ray_Pos_2", car.transform, position: new Vector3(0.5f, 0, 1.5f)).transform;
        AI.Indicator_FL = Part<Renderer>("Indicator_FL", car.transform); AI.Indicator_FR = Part<Renderer>("Indicator_FR", car.transform);
        AI.Indicator_RL = Part<Renderer>("Indicator_RL", car.transform); AI.Indicator_RR = Part<Renderer>("Indicator_RR", car.transform);
        AI.Breaklight_L = Part<Renderer>("Breaklight_L", car.transform); AI.Breaklight_R = Part<Renderer>("Breaklight_R", car.transform);
        AI.Col_Indicator_ON = Color.yellow; AI.Col_Indicator_OFF = Color.gray; AI.Col_Red_ON = Color.red; AI.Col_Red_OFF = new Color(0.3f, 0, 0);
        AI.Horn_Sound = Part<AudioSource>("Horn_Sound", car.transform);
        // Both wheels read the car's SplineAnimator, and AI_Movement gets their transforms.
        var wheelFL = Part<AI_Wheel_Rotate>("Wheel_FL", car.transform); wheelFL.SA = SA; AI.Wheel_FL = wheelFL.transform;
        var wheelRL = Part<AI_Wheel_Rotate>("Wheel_RL", car.transform); wheelRL.SA = SA; AI.Wheel_RL = wheelRL.transform;
        // The ON zone at (40, 0, 50) lies on the second leg (x 40, z 10 to 90) and is thin along
        // z, across the car's way; the OFF zone at (0, 0, 90) lies on the third leg (z 90) and is
        // thin along x. Both colliders are triggers.
        var on = Go("Indicator_On_Zone", position: new Vector3(40, 0, 50), scale: new Vector3(10, 10, 4)).AddComponent<Change_AI_Indicators>();
        on.IS = Change_AI_Indicators.Indicator_Status.ON; on.gameObject.AddComponent<Collider>().isTrigger = true;
        var off = Go("Indicator_Off_Zone", position: new Vector3(0, 0, 90), scale: new Vector3(4, 10, 10)).AddComponent<Change_AI_Indicators>();
        off.IS = Change_AI_Indicators.Indicator_Status.OFF; off.gameObject.AddComponent<Collider>().isTrigger = true;
        // The crate floats at (44, 3, 60), 4 beside the second leg, with a Rigidbody and a
        // SplineAnimatorGravity on the car's spline.
        var crate = Go("Floating_Crate", position: new Vector3(44, 3, 60));
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<SplineAnimatorGravity>().spline = spline;
    }

    public static void Store()
    {
        // Store_Script sits under Canvas_Store, and its parent is reused as the canvas for the
        // panels and texts below.
        var S = Ui<Store_Script>("Store_Script", Ui("Canvas_Store").transform);
        var canvas = S.transform.parent;
        // The three showroom models are children of the turntable, so they turn with it at Speed
        // 30.
        var turntable = Go("Turntable").AddComponent<Rotate_Object>();
        turntable.Speed = 30;
        S.Obj_Excavator_1 = Part<Renderer>("Obj_Excavator_1", turntable.transform);
        S.Obj_Excavator_1.sharedMaterial = Assets.Excavator_Body;
        S.Obj_Excavator_2 = Part<Renderer>("Obj_Excavator_2", turntable.transform);
        S.Obj_Excavator_2.sharedMaterials = Assets.Excavator_Parts;
        S.Obj_Truck = Part<Renderer>("Obj_Truck", turntable.transform);
        S.Panel_Vehicle = Ui("Panel_Vehicle", canvas);
        S.Panel_Other = Ui("Panel_Other", canvas);
        Transform PV = S.Panel_Vehicle.transform, PO = S.Panel_Other.transform;
        S.Button_Buy_Truck = Ui("Button_Buy_Truck", PV); S.Button_Buy_Excavator = Ui("Button_Buy_Excavator", PV);
        S.Button_Select_Truck = Ui("Button_Select_Truck", PV); S.Button_Select_Excavator = Ui("Button_Select_Excavator", PV);
        S.T_Truck = Ui<Text>("T_Truck", PV); S.T_Excavator = Ui<Text>("T_Excavator", PV);
        S.Lock_Truck = Ui("Lock_Truck", PV); S.Lock_Excavator = Ui("Lock_Excavator", PV);
        S.Col_Excavator = Assets.Excavator_Colors; S.Tex_Truck = Assets.Truck_Skins;
        // There are three prices per vehicle, one for each colour or skin, and the first is free:
        // excavator 0, 3000 and 6000; truck 0, 2500 and 5000.
        S.Price_Excavator = new List<int> { 0, 3000, 6000 }; S.Price_Truck = new List<int> { 0, 2500, 5000 };
        S.T_Money = Ui<Text>("T_Money", canvas);
        S.Col_Active = Color.white; S.Col_Deactive = Color.gray;
        S.Button_Vehicle = Ui<Image>("Button_Vehicle", canvas); S.Button_Other = Ui<Image>("Button_Other", canvas);
        S.Price_Upgrade_Vehicle = 4000; S.Price_Infinite_Fuel = 3500;
        S.Button_Upgrade_Vehicle = Ui("Button_Upgrade_Vehicle", PO); S.Button_Inf_Fuel = Ui("Button_Inf_Fuel", PO);
        S.Button_Unlock_All = Ui("Button_Unlock_All", PO);
    }
}
