// Jobs 6 to 17: a mission from its set-up through driving, fuel, damage and its end.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Most tests begin with Mission, which leaves the scene loaded with its brief open, or with Drive,
/// which closes the brief and waits 0.6 s for the vehicle to start.
/// </summary>
public class MissionTests : Game
{
    [Fact]
    public void The_chosen_mission_is_set_up()
    {
        // A saved Selected_Truck of 2 is expected to give the texture Truck_Skin_3, one past the
        // saved index.
        PlayerPrefs.SetInt("Selected_Truck", 2);
        Mission(4);
        var truck = Get<Truck_Simulator>("Dumpster_Truck");
        Assert.True(Active("Mission_4"));
        Assert.False(Find("Mission_3").activeSelf || Find("Mission_5").activeSelf);
        // Before any driving the camera already sits at the truck's Cam_Position, so the brief is
        // shown from the truck view.
        Assert.Equal(truck.Cam_Position.position, Camera.main.transform.position);
        var UI = Cam<UI_Manager>();
        // The tuple compares all three values at once: level 4 pays 900 on a win and 200 on a
        // loss.
        Assert.Equal((900, 200, 4), (UI.Reward_Win, UI.Reward_Lose, UI.Level_Number));
        Assert.Equal("Mission 4\n Deliver the load 4", Get<Text>("T_Title").text);
        Assert.StartsWith("Drive the dumpster", Get<Text>("Text_Description").text);
        Assert.Equal(24, Get<Text>("Text_Description").fontSize);
        Assert.Equal("Sky_4", RenderSettings.skybox.name);
        Assert.Contains("Analytics screen: Mission 4", Out.ToString());
        Assert.Equal(2, Cam<Game_Manager>().Total_Dumpsters);
        Assert.False(Active("Instruction1") || Active("Canvas_In_Game") || Active("Canvas_Controls") || Active("Canvas_Input_Truck"));
        Assert.True(Active("Environment(Clone)"));
        Assert.Equal("Truck_Skin_3", Get<Renderer>("Truck_Body").material.mainTexture.name);
        // The truck stays disabled while the brief is open and starts only once the brief is
        // closed.
        Assert.False(truck.enabled);
    }

    [Fact]
    public void The_environment_is_kept_its_props_restored_on_load_and_the_excavator_takes_its_colour()
    {
        PlayerPrefs.SetInt("Selected_Excavator", 1);
        Mission(1);
        // The colour is read from the shared materials, so every renderer that uses them turns
        // red, including the cabin's third material.
        Assert.Equal(Color.red, Get<Renderer>("Excavator_Body").sharedMaterial.color);
        Assert.Equal(Color.red, Get<Renderer>("Excavator_Cabin").sharedMaterials[2].color);
        var environment = Find("Environment(Clone)");
        var prop = Get<Renderer>("Prop_1");
        Color colour = prop.material.color;
        // Setting Trans_Color marks the prop as faded. After the restart, the same
        // Environment(Clone) object must remain rather than a new copy, and the prop must get its
        // old colour back.
        prop.material.color = Cam<Blocking_Detector>().Trans_Color;
        Run("tap Main_Camera On_Restart");
        Wait(2);
        Assert.Equal(environment, Find("Environment(Clone)"));
        Assert.Equal(colour, prop.material.color);
    }

    [Fact]
    public void Closing_the_brief_starts_the_truck()
    {
        Mission(4);
        var truck = Get<Truck_Simulator>("Dumpster_Truck");
        // Right after Close_Me the in-game canvases show but the truck is still off; it must
        // switch on within the next 0.6 s.
        Run("tap MB Close_Me");
        Assert.True(Active("Canvas_In_Game") && Active("Canvas_Controls"));
        Assert.False(Active("Canvas_Brief") || truck.enabled);
        Wait(0.6f);
        Assert.True(truck.enabled);
        Assert.Equal(truck.Cam_Position, Cam<Camera_Follower>().Target);
        Assert.Equal(truck.transform, Cam<Navigation_Arrow>().Destination_Target);
        Assert.True(Cam<Fuel_Manager>().enabled);
        // The range 99 to 100 allows for fuel drained during the 0.6 s start-up.
        Assert.InRange(Cam<Fuel_Manager>().Fuel_Amount, 99, 100);
        // Start_Engine plays first, and Engine_Sound must join by 2 s after the close (0.6 + 1.4).
        Assert.True(truck.Start_Engine.isPlaying && !truck.Engine_Sound.isPlaying);
        Assert.True(Active("Canvas_Input_Truck") && !Active("Canvas_Input_Excavator"));
        Assert.Equal(truck, Cam<Input_Control>().TS);
        Wait(1.4f);
        Assert.True(truck.Engine_Sound.isPlaying);
    }

    [Fact]
    public void The_excavator_starts_first_and_shows_its_instruction_once()
    {
        Drive(1);
        var excavator = Get<Excavator_Movement>("Excavator");
        Assert.True(excavator.enabled);
        Assert.False(Get<Truck_Simulator>("Dumpster_Truck").enabled);
        Assert.True(Active("Canvas_Input_Excavator") && !Active("Canvas_Input_Truck"));
        Assert.True(Active("Instruction1"));
        Assert.Equal(excavator.Cam_Position, Cam<Camera_Follower>().Target);
        // Instruction1 shows on the first run of mission 1 only; after a restart it stays hidden,
        // while mission 2, reached through On_Next, shows Instruction2.
        Run("tap Main_Camera On_Restart");
        Wait(2);
        Run("tap MB Close_Me");
        Wait(0.6f);
        Assert.True(Get<Excavator_Movement>("Excavator").enabled);
        Assert.False(Active("Instruction1"));
        Run("tap Main_Camera On_Next");
        Wait(2);
        Run("tap MB Close_Me");
        Wait(0.6f);
        Assert.True(Active("Instruction2") && Get<Excavator_Movement>("Excavator").enabled);
    }

    [Fact]
    public void The_truck_drives_brakes_steers_and_blinks()
    {
        Drive(4);
        var truck = Get<Truck_Simulator>("Dumpster_Truck");
        var body = truck.GetComponent<Rigidbody>();
        // Holding UpArrow for 2 s must put 1000 torque on both front and rear wheels, keep the
        // brake lights off and move the truck 2 to 4 units along z.
        Run("press UpArrow");
        Wait(2);
        Assert.Equal(1000, truck.WC_RL.motorTorque);
        Assert.Equal(1000, truck.WC_FR.motorTorque);
        Assert.Equal(truck.Col_Red_OFF, truck.Break_Light_L.material.color);
        Assert.InRange(truck.transform.position.z, 2, 4);
        // Speed is twice the body's velocity magnitude, to 4 decimal places, and Fuel_Manager's
        // Current_Speed must hold the same value.
        Assert.Equal(body.velocity.magnitude * 2, truck.Speed, 4);
        Assert.Equal(truck.Speed, Cam<Fuel_Manager>().Current_Speed);

        // Steering eases in. At 0.24 s the front-left angle is near -15, and by 1.24 s it reaches
        // the full -30. The indicator is on at 0.24 s, off at 0.64 s and on again at 1.24 s.
        Run("tap Main_Camera OnLeft_Press");
        Wait(0.24f);
        Assert.InRange(truck.WC_FL.steerAngle, -16, -14);
        Assert.Equal(truck.Col_Indicator_ON, truck.Indicator_L.material.color);
        Wait(0.4f);
        Assert.Equal(truck.Col_Indicator_OFF, truck.Indicator_L.material.color);
        Wait(0.6f);
        Assert.Equal(-30, truck.WC_FR.steerAngle);
        Assert.Equal(truck.Col_Indicator_ON, truck.Indicator_L.material.color);
        // A forward.x below -0.1 shows that the truck has actually turned left, not just set its
        // wheel angles.
        Assert.True(truck.transform.forward.x < -0.1f);
        Run("tap Main_Camera OnLeft_Release");
        Wait(1.2f);
        Assert.Equal(0, truck.WC_FL.steerAngle);
        Assert.Equal(truck.Col_Indicator_OFF, truck.Indicator_L.material.color);

        Run("release UpArrow");
        // Braking with no throttle applies -500 torque at once and lights the brake lights. After
        // 3 s the velocity opposes forward, so the truck is reversing with Speed below -1 and the
        // reverse sound playing.
        Run("tap Main_Camera OnBrake_Press");
        Assert.Equal(-500, truck.WC_FL.motorTorque);
        Assert.Equal(truck.Col_Red_ON, truck.Break_Light_R.material.color);
        Wait(3);
        Assert.True(Vector3.Dot(body.velocity, truck.transform.forward) < 0);
        Assert.True(truck.Speed < -1 && truck.Reverse_Sound.isPlaying);
        Run("tap Main_Camera OnBrake_Release");
        Assert.Equal(0, truck.WC_RR.motorTorque);
        Assert.Equal(truck.Col_Red_OFF, truck.Break_Light_L.material.color);
    }

    [Fact]
    public void The_truck_steps_its_views_and_the_upgrade_raises_its_torque()
    {
        // The vehicle upgrade raises the truck's engine torque from the 1000 seen elsewhere to
        // 1200.
        PlayerPrefs.SetInt("Purchase_Upgrade_Vehicle", 1);
        Drive(4);
        var truck = Get<Truck_Simulator>("Dumpster_Truck");
        Assert.Equal(1200, truck.Engine_Torque);
        // The first tap gives view 1 for both the truck and Camera_Positions. Space also steps the
        // view, so the next tap lands on 3, where Cam_LookAt replaces the follower and the camera
        // sits on one of the stored points; one more tap wraps back to 0.
        Run("tap Main_Camera CycleCam_Truck");
        Assert.Equal((1, 1), (truck.Current_Cam, Cam<Camera_Positions>().Camera_Angle));
        Assert.Equal(truck.Cam_2.localPosition, truck.Cam_Position.localPosition);
        Run("press Space");
        Run("release Space");
        Run("tap Main_Camera CycleCam_Truck");
        Assert.Equal(3, truck.Current_Cam);
        Assert.True(Cam<Cam_LookAt>().enabled && !Cam<Camera_Follower>().enabled);
        Assert.Contains(Cam<Camera_Positions>().Pos_Storage.GetComponent<Positions_Array>().Pos, p => p.position == Camera.main.transform.position);
        Run("tap Main_Camera CycleCam_Truck");
        Assert.Equal(0, truck.Current_Cam);
        Assert.True(Cam<Camera_Follower>().enabled && !Cam<Cam_LookAt>().enabled);
    }

    [Fact]
    public void The_excavator_drives_with_its_handbrake_and_belt()
    {
        // Marking the first instruction as shown keeps its overlay off while the excavator is
        // driven.
        PlayerPrefs.SetInt("Shown_Instruction_1", 1);
        Drive(1);
        var excavator = Get<Excavator_Movement>("Excavator");
        var body = excavator.GetComponent<Rigidbody>();
        Run("tap Main_Camera OnAccelerator_Press");
        Assert.Equal(1100, excavator.WC_FL.motorTorque);
        Run("tap Main_Camera OnBrake_Press");
        // The brake torque of -880 is 0.8 of the 1100 accelerator torque, compared to 3 decimals.
        Assert.Equal(-880, excavator.WC_RR.motorTorque, 3);
        Assert.Equal(excavator.Col_Red_ON, excavator.Break_Light_L.material.color);
        // While the excavator brakes in a straight line its Y rotation is frozen; pressing a steer
        // button frees it and releasing the button freezes it again.
        Assert.Equal(RigidbodyConstraints.FreezeRotationY, body.constraints);
        Run("tap Main_Camera OnRight_Press");
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Run("tap Main_Camera OnRight_Release");
        Assert.Equal(RigidbodyConstraints.FreezeRotationY, body.constraints);

        Assert.False(body.isKinematic);
        // Each tap of the handbrake toggles the body between kinematic and free, and sets the
        // button colour to match.
        Run("tap Main_Camera OnHandBrake");
        Assert.True(body.isKinematic);
        Assert.Equal(excavator.Col_HB_ON, excavator.Im_HandBrake.color);
        Run("tap Main_Camera OnHandBrake");
        Assert.False(body.isKinematic);
        Assert.Equal(excavator.Col_HB_OFF, excavator.Im_HandBrake.color);

        var belt = Get<Renderer>("Belts").material;
        float z = body.position.z, offset = belt.mainTextureOffset.y;
        Run("tap Main_Camera OnAccelerator_Press");
        Wait(2);
        Assert.InRange(body.position.z - z, 1, 5);
        // The belt texture scrolls back 0.16 per unit travelled along z, so 2 units move the
        // offset down by 0.32. Engine pitch is 1 + Speed × 0.025, so a speed of 10 gives 1.25.
        Assert.Equal(offset - 0.16f * (body.position.z - z), belt.mainTextureOffset.y, 2);
        Assert.Equal(1 + excavator.Speed * 0.025f, excavator.Engine_Sound.pitch, 2);
        Run("tap Main_Camera CycleCam_Excavator");
        Assert.Equal(2, excavator.Current_Cam);
        // One tap is expected to land on view 2, whose camera point is parented to Part_Body, so
        // that view turns with the body.
        Assert.Equal(excavator.GetComponent<Excavator_Simulator>().Part_Body, excavator.Cam_Position.parent);
    }

    [Fact]
    public void The_arm_body_and_wrist_move_from_their_levers()
    {
        Drive(1);
        var ES = Get<Excavator_Simulator>("Excavator");
        // Lever values run from 0 to 1, and 0.5 is the rest point the body lever returns to. After
        // 0.48 s the arm, body and wrist must have turned about 16.2, 10.4 and 20 degrees.
        Run("drag S_Arm 1");
        Run("drag S_Body 1");
        Run("drag S_Wrist 0");
        Wait(0.48f);
        Assert.True(ES.Sound_Start.isPlaying && ES.Sound_InMove.isPlaying);
        Assert.InRange(ES.Part_Arm.localEulerAngles.x, 16.1f, 16.3f);
        Assert.InRange(ES.Part_Body.localEulerAngles.y, 10.3f, 10.5f);
        Assert.InRange(ES.Part_Wrist.localEulerAngles.x, 19.9f, 20.1f);
        Wait(2);
        // After a further 2 s the arm stops at its 50-degree limit and the wrist at 80; dragging
        // the arm to 0 then brings it to 340, which is -20, within 3 s.
        Assert.Equal(50, ES.Part_Arm.localEulerAngles.x, 1);
        Assert.Equal(80, ES.Part_Wrist.localEulerAngles.x, 1);
        Run("drag S_Arm 0");
        Wait(3);
        Assert.Equal(340, ES.Part_Arm.localEulerAngles.x, 1);
        // The in-move sound keeps playing while any lever is still held. Only the last release,
        // the body's, stops it and the start sound, plays the end sound and sets its scrollbar
        // back to 0.5.
        Run("tap Main_Camera OnArm_Release");
        Run("tap Main_Camera OnWrist_Release");
        Assert.True(ES.Sound_InMove.isPlaying && !ES.Sound_End.isPlaying);
        Run("tap Main_Camera OnBody_Release");
        Assert.Equal(0.5f, Get<Scrollbar>("S_Body").value);
        Assert.False(ES.Sound_InMove.isPlaying || ES.Sound_Start.isPlaying);
        Assert.True(ES.Sound_End.isPlaying);
        // A drag of 0.55, just past the rest point, moves the arm only about 3 degrees in 1 s,
        // from 340 to about 343, so speed scales with the lever's distance from 0.5.
        Run("drag S_Arm 0.55");
        Wait(1);
        Assert.InRange(ES.Part_Arm.localEulerAngles.x, 342.5f, 343.5f);
    }

    [Fact]
    public void A_vehicle_enabled_in_the_scene_keeps_control_from_its_start()
    {
        // The scene-2 builder is replaced with the normal game scene plus both vehicles already
        // enabled before they start. The vehicle of the selected mission must then keep control
        // with a non-kinematic body.
        Host.Register(2, () =>
        {
            Scenes.Game();
            Get<Truck_Simulator>("Mission_4/Dumpster_Truck").enabled = true;
            Get<Excavator_Movement>("Mission_1/Excavator").enabled = true;
        });
        Mission(4);
        var truck = Get<Truck_Simulator>("Dumpster_Truck");
        Assert.True(truck.enabled && !truck.GetComponent<Rigidbody>().isKinematic);
        // Saving level 1 before the restart makes the restarted scene run mission 1, which covers
        // the excavator case.
        PlayerPrefs.SetInt("Selected_Level", 1);
        Run("tap Main_Camera On_Restart");
        Wait(2);
        var excavator = Get<Excavator_Movement>("Excavator");
        Assert.True(excavator.enabled && !excavator.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Control_hands_over_to_the_truck()
    {
        Drive(1);
        var excavator = Get<Excavator_Movement>("Excavator");
        var truck = Get<Truck_Simulator>("Dumpster_Truck");
        // Start_Now hands control to the truck. Both excavator components switch off, its body
        // turns kinematic, Input_Control gets TS and loses EM, so the accelerator then reaches
        // only the truck's wheels.
        Run("tap Dumpster_Truck Start_Now");
        Wait(0.6f);
        Assert.True(truck.enabled);
        Assert.False(excavator.enabled || excavator.GetComponent<Excavator_Simulator>().enabled);
        Assert.True(excavator.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Active("Canvas_Input_Truck") && !Active("Canvas_Input_Excavator"));
        Assert.Equal(truck, Cam<Input_Control>().TS);
        Assert.Null(Cam<Input_Control>().EM);
        Run("tap Main_Camera OnAccelerator_Press");
        Assert.Equal(1000, truck.WC_FL.motorTorque);
        Assert.Equal(0, excavator.WC_FL.motorTorque);
        // The show command prints the object, and the excavator's wheel collider must still be
        // parented to Excavator after the handover.
        Run("show Excavator/WC_FL");
        Assert.Contains("parent = Excavator", Out.ToString());
    }

    [Fact]
    public void Fuel_drains_with_speed_blinks_low_and_ends_once()
    {
        Drive(4);
        var FM = Cam<Fuel_Manager>();
        float before = FM.Fuel_Amount;
        Wait(1);
        float standing = before - FM.Fuel_Amount;
        // Standing still for 1 s must drain exactly 50 × Generic_Consumption; a rate of 0.01 would
        // cost 0.5.
        Assert.Equal(50 * FM.Generic_Consumption, standing, 3);
        Run("press UpArrow");
        Wait(1);
        FM.Generic_Consumption = 0;
        float speed = FM.Current_Speed;
        before = FM.Fuel_Amount;
        Wait(1);
        // With Generic_Consumption at 0, only speed drains fuel, at 0.035 per unit of speed per
        // second. While accelerating, the loss lies between the rates at the start and end of the
        // second; going from 10 to 12 gives 0.35 to 0.42.
        Assert.InRange(before - FM.Fuel_Amount, 0.035f * speed, 0.035f * FM.Current_Speed);
        Assert.True(before - FM.Fuel_Amount > standing);
        Assert.Equal("Speed :" + (int)FM.Current_Speed + " MPH", Get<Text>("T_Speed").text);
        Assert.True(FM.Current_Speed >= 1);
        // The slider shows fuel as a fraction, so 60 fuel reads 0.6.
        Assert.Equal(FM.Fuel_Amount * 0.01f, Get<Slider>("S_Fuel").value, 4);
        Assert.False(Get<Blink_Script>("Fuel_Blink").enabled);
        // Fuel at 19 is expected to count as low, so within 0.3 s the blink is on with alpha
        // between 0.5 and 1.
        FM.Fuel_Amount = 19;
        Wait(0.3f);
        Assert.True(Get<Blink_Script>("Fuel_Blink").enabled);
        Assert.InRange(Get<Image>("Fuel_Blink").color.a, 0.5f, 1);
        FM.Fuel_Amount = 0;
        Wait(0.04f);
        Assert.False(FM.enabled);
        Assert.True(Active("Panel_Fuel"));
        // At 0 fuel the manager disables itself and shows Panel_Fuel; the video is checked only
        // once, even though several frames pass.
        Assert.Equal(1, Count("Video Ad Ready"));
    }

    [Fact]
    public void Fuel_upgrade_and_infinite_fuel_lower_consumption_and_the_menu_button_leaves()
    {
        PlayerPrefs.SetInt("Purchase_Upgrade_Vehicle", 1);
        Mission(4);
        // The upgrade cuts Vehicle_Consumption by a quarter: 0.035 × 0.75 = 0.02625. After a
        // restart, infinite fuel sets both rates to 0.
        Assert.Equal(0.035f * 0.75f, Cam<Fuel_Manager>().Vehicle_Consumption, 5);
        PlayerPrefs.SetInt("Purchase_Infinite_Fuel", 1);
        Run("tap Main_Camera On_Restart");
        Wait(2);
        Assert.Equal((0f, 0f), (Cam<Fuel_Manager>().Generic_Consumption, Cam<Fuel_Manager>().Vehicle_Consumption));
        Run("tap Main_Camera On_Main_Menu");
        Wait(0.1f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Hits_by_props_cost_health_once_in_two_seconds_and_blink_low()
    {
        Drive(4);
        var HM = Cam<Health_Manager>();
        var truck = Find("Dumpster_Truck").transform;
        var prop = Find("Prop_2").transform;
        // A plain collider named Rock placed at the truck is not a prop, so touching it must cost
        // no health.
        var other = new GameObject("Rock");
        other.AddComponent<Collider>();
        other.transform.position = truck.position;
        Wait(0.04f);
        Assert.Equal(100, HM.Health);
        // The prop at z = 8 is reached while driving forward between 1 s and 2 s. The hit takes 20
        // health, from 100 to 80, and the bar shows 0.8.
        prop.position = new Vector3(0, 1, 8);
        Run("press UpArrow");
        Wait(1);
        Assert.Equal(100, HM.Health);
        Wait(1);
        Run("release UpArrow");
        Assert.Equal(80, HM.Health);
        Assert.True(HM.Sound_Crash.isPlaying);
        Assert.Equal(0.8f, HM.Health_Bar.fillAmount, 4);
        // Moving the prop away and back within 2 s of the first hit must not cost health, so
        // damage is taken at most once every 2 s.
        prop.position = new Vector3(0, 0, 500);
        Wait(0.04f);
        prop.position = truck.position;
        Wait(0.04f);
        Assert.Equal(80, HM.Health);
        Wait(2);
        // Each new contact after the cool-down takes 20: 60, then 40, then 20, and 20 counts as
        // low, so Health_Blink turns on.
        foreach (float expected in new[] { 60f, 40f, 20f })
        {
            prop.position = new Vector3(0, 0, 500);
            Wait(0.04f);
            prop.position = truck.position;
            Wait(2.02f);
            Assert.Equal(expected, HM.Health);
        }
        Assert.True(Get<Blink_Script>("Health_Blink").enabled);
    }

    [Fact]
    public void The_upgrade_lowers_damage_and_an_empty_bar_offers_a_video_for_health()
    {
        PlayerPrefs.SetInt("Purchase_Upgrade_Vehicle", 1);
        Drive(4);
        var HM = Cam<Health_Manager>();
        // The upgrade lowers the damage per hit from 20 to 15.
        Assert.Equal(15, HM.Damage_Amount);
        // Health 10 minus 15 empties the bar. Time stops and Panel_Health shows instead of the
        // fuel panel. A finished video brings back health 100, a full bar and a time scale of 1.
        HM.Health = 10;
        HM.Decrease_Health();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("Panel_Health") && !Active("Panel_Fuel"));
        Run("tap Main_Camera Show_Video_Ad");
        Assert.Equal((100f, 1f, 1f), (HM.Health, HM.Health_Bar.fillAmount, Time.timeScale));
        Assert.True(Active("Reward_Health") && !Active("Panel_Health"));
    }

    [Fact]
    public void Out_of_fuel_a_finished_video_restores_fuel_and_resumes()
    {
        Drive(4);
        Cam<Fuel_Manager>().Fuel_Amount = 0;
        Wait(0.02f);
        Assert.Equal(0, Time.timeScale);
        // On the prompt the Yes button is scaled to 1.15, and show prints that same scale.
        Assert.Equal(Vector3.one * 1.15f, Find("Yes").transform.localScale);
        Run("show Yes");
        Assert.Contains("localScale = (1.15, 1.15, 1.15)", Out.ToString());
        Assert.NotNull(Get<On_Press_NO>("No"));
        Run("tap Main_Camera Show_Video_Ad");
        Assert.False(Active("Panel_Fuel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Cam<Fuel_Manager>().enabled && Active("Reward_Fuel"));
        // The video gives 120 fuel, and a frame's drain leaves it between 119 and 120.
        Assert.InRange(Cam<Fuel_Manager>().Fuel_Amount, 119, 120);
    }

    [Fact]
    public void A_failed_video_restores_nothing_and_loses()
    {
        // A failed video restores nothing. Time stays stopped, both the reward and fuel panels
        // close, and the lose canvas pays 200 to a save that held nothing.
        Advertisement.Outcome = ShowResult.Failed;
        Drive(4);
        Cam<Fuel_Manager>().Fuel_Amount = 0;
        Wait(0.02f);
        Run("tap Main_Camera Show_Video_Ad");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Cam<Fuel_Manager>().Fuel_Amount);
        Assert.False(Active("Reward_Fuel") || Active("Panel_Fuel"));
        Assert.True(Active("Canvas_Lose"));
        Assert.Equal(200, PlayerPrefs.GetInt("Current_Money"));
    }

    [Fact]
    public void No_on_the_prompt_closes_it_and_loses()
    {
        Drive(4);
        Cam<Fuel_Manager>().Fuel_Amount = 0;
        Wait(0.02f);
        // Pressing No on the prompt loses, showing the reward and total texts and saving 200.
        Run("click No");
        Assert.False(Active("Panel_Fuel"));
        Assert.True(Active("Canvas_Lose") && Active("T_Current_Reward") && Active("T_Total_Money"));
        Assert.Equal(200, PlayerPrefs.GetInt("Current_Money"));
    }

    [Fact]
    public void No_video_ready_loses_at_once()
    {
        // With no video ready the fuel prompt is skipped, the lose canvas shows at once and the
        // failure is logged.
        Advertisement.Outcome = null;
        Drive(4);
        Cam<Fuel_Manager>().Fuel_Amount = 0;
        Wait(0.02f);
        Assert.False(Active("Panel_Fuel"));
        Assert.True(Active("Canvas_Lose"));
        Assert.Contains("Analytics event: Mission Result / Mission 4 Failed", Out.ToString());
    }

    [Fact]
    public void Pause_stops_time_and_resume_restores_the_canvases()
    {
        Drive(4);
        Run("press UpArrow");
        Wait(1);
        // Time scale 0 must freeze both fuel and position over a 1 s wait. Generic consumption is
        // zeroed so that only time-scaled changes are tested.
        Run("tap Main_Camera On_Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("Canvas_Pause") && !Active("Canvas_In_Game") && !Active("Canvas_Controls"));
        Assert.Contains("Analytics event: Button Hit / Pause", Out.ToString());
        Cam<Fuel_Manager>().Generic_Consumption = 0;
        float fuel = Cam<Fuel_Manager>().Fuel_Amount;
        Vector3 position = Find("Dumpster_Truck").transform.position;
        Wait(1);
        Assert.Equal(fuel, Cam<Fuel_Manager>().Fuel_Amount);
        Assert.Equal(position, Find("Dumpster_Truck").transform.position);
        Run("tap Main_Camera On_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("Canvas_In_Game") && Active("Canvas_Controls") && !Active("Canvas_Pause"));
    }

    [Fact]
    public void A_win_pays_its_reward_and_raises_the_levels_done()
    {
        // Return does nothing while paused and wins after resume. A third Return on the win canvas
        // must not pay again: 100 + 900 = 1000. Total_Levels goes from 3, set by Mission, to 4.
        PlayerPrefs.SetInt("Current_Money", 100);
        Drive(4);
        Run("tap Main_Camera On_Pause");
        Run("press Return");
        Run("release Return");
        Assert.False(Active("Canvas_Win"));
        Run("tap Main_Camera On_Resume");
        Run("press Return");
        Run("release Return");
        Assert.True(Active("Canvas_Win") && !Active("Canvas_In_Game"));
        Run("press Return");
        Run("release Return");
        Assert.Equal(1000, PlayerPrefs.GetInt("Current_Money"));
        Assert.Equal(4, PlayerPrefs.GetInt("Total_Levels"));
        // The win text ends with two spaces, and the comparison is exact.
        Assert.Equal("Mission Reward : $900  ", Get<Text>("T_Current_Reward").text);
        Assert.Equal("You Have : $1000", Get<Text>("T_Total_Money").text);
        Assert.Contains("Analytics event: Mission Result / Mission 4 Completed", Out.ToString());
    }

    [Fact]
    public void A_win_never_lowers_the_levels_done_and_a_loss_pays_less()
    {
        Drive(4);
        // A saved count of 5 above level 4 stays at 5. The win pays 900 and the later loss adds
        // 200, giving 1100, so both results pay.
        PlayerPrefs.SetInt("Total_Levels", 5);
        Cam<Game_Manager>().Mission_Completed();
        Assert.Equal(5, PlayerPrefs.GetInt("Total_Levels"));
        Run("tap Main_Camera On_Lose");
        Assert.Equal(1100, PlayerPrefs.GetInt("Current_Money"));
        Assert.Equal("Mission Reward : $200", Get<Text>("T_Current_Reward").text);
    }

    [Fact]
    public void After_a_mission_next_restart_menu_and_store_load_with_time_running()
    {
        Drive(4);
        Run("tap Main_Camera On_Pause");
        // On_Next from the pause menu puts time back to 1, shows the loading canvas and saves
        // level 5. A restart keeps mission 5, and the store, scene 3, returns to the menu, scene
        // 1.
        Run("tap Main_Camera On_Next");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("Canvas_Loading") && !Active("Canvas_Win"));
        Wait(2);
        Assert.Equal(5, PlayerPrefs.GetInt("Selected_Level"));
        Assert.True(Active("Mission_5"));
        Run("tap Main_Camera On_Restart");
        Wait(2);
        Assert.Equal(5, Cam<Mission_Manager>().Selected_Mission);
        Run("tap Main_Camera On_Store");
        Wait(0.1f);
        Assert.Equal(3, Application.loadedLevel);
        Run("tap Store_Script On_Main_Menu");
        Wait(0.3f);
        Assert.Equal(1, Application.loadedLevel);
    }
}
