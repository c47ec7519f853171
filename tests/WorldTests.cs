// Jobs 20 to 22: AI traffic, the camera aids and the scene effects.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks AI traffic, camera aids and scene effects by entering a scene through Drive, Mission or
/// Menu, advancing time with Wait, and asserting positions, colors, speeds and flags. The cases
/// cover an AI car that brakes and uses indicators, spline wrap modes, and a crate pulled toward
/// the spline. They also cover props that turn see-through, minimap placement with camera easing,
/// and UI and model animations.
/// </summary>
public class WorldTests : Game
{
    [Fact]
    public void The_AI_car_brakes_for_a_vehicle_ahead_and_recovers_when_clear()
    {
        Drive(4);
        var car = Get<AI_Movement>("AI_Car");
        var SA = car.GetComponent<SplineAnimator>();
        // The car moves 480 units along x per unit of passedTime from x = -80 at z = 10, facing
        // +x. For example, passedTime 0.25 puts it at x = 40.
        Assert.Equal(new Vector3(-80 + 480 * SA.passedTime, 0, 10), car.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), car.transform.forward);
        Assert.NotEqual(0, car.Wheel_RL.localEulerAngles.x);

        // The player drives up and then coasts. The alert is still off at 8 seconds and on by 12,
        // with the horn playing and the left brake light on.
        Run("press UpArrow");
        Wait(3);
        Run("release UpArrow");
        Wait(5);
        Assert.False(car.New_Alert);
        Wait(4);
        Assert.True(car.New_Alert && car.Horn_Sound.isPlaying);
        Assert.Equal(car.Col_Red_ON, car.Breaklight_L.material.color);
        Wait(0.5f);
        Assert.Equal(0, SA.speed);
        // Reversing for 4 seconds clears the road. The horn stops and the brake light goes off,
        // and 2.5 seconds later the speed is back at 0.01.
        Run("press DownArrow");
        Wait(4);
        Run("release DownArrow");
        Wait(1);
        Assert.False(car.Horn_Sound.isPlaying);
        Assert.Equal(car.Col_Red_OFF, car.Breaklight_R.material.color);
        Wait(2.5f);
        Assert.Equal(0.01f, SA.speed, 5);
        Assert.False(car.New_Alert);
    }

    [Fact]
    public void Indicator_zones_switch_the_right_indicator_and_slow_the_car()
    {
        Mission(4);
        var car = Get<AI_Movement>("AI_Car");
        var SA = car.GetComponent<SplineAnimator>();
        // passedTime 0.375 lies in an indicator zone, which turns on the right-rear indicator.
        // Within 3 seconds the speed settles at 0.006, and 0.58 clears Is_Right_Side.
        SA.passedTime = 0.375f;
        Wait(0.04f);
        Assert.True(car.Is_Right_Side);
        Assert.Equal(car.Col_Indicator_ON, car.Indicator_RR.material.color);
        Wait(3);
        Assert.Equal(0.006f, SA.speed, 5);
        SA.passedTime = 0.58f;
        Wait(0.04f);
        Assert.False(car.Is_Right_Side);
    }

    [Fact]
    public void The_spline_wraps_by_mode_and_pulls_a_body_toward_it()
    {
        Mission(4);
        var SA = Get<SplineAnimator>("AI_Car");
        SA.speed = 0;
        // With speed 0, passedTime stays at 1.2. The default mode wraps it to 0.2, giving x = -80
        // + 480 * 0.2 = 16. Once instead holds the start point, (-80, 0, 10).
        SA.passedTime = 1.2f;
        Wait(0.02f);
        Assert.Equal(16, SA.transform.position.x, 1);
        SA.wrapMode = WrapMode.Once;
        Wait(0.02f);
        Assert.Equal(new Vector3(-80, 0, 10), SA.transform.position);
        SA.wrapMode = WrapMode.PingPong;
        Wait(0.02f);
        Assert.InRange(Vector3.Distance(new Vector3(-80, 0, 74), SA.transform.position), 0, 0.01f);

        var crate = Get<Rigidbody>("Floating_Crate");
        Wait(1);
        // (-0.8, -0.6, 0) is a unit vector, so the crate's velocity must point left and down
        // toward the spline.
        Assert.InRange(Vector3.Distance(crate.velocity.normalized, new Vector3(-0.8f, -0.6f, 0)), 0, 0.05f);
        Assert.True(crate.position.x < 44 && crate.position.y < 3);
    }

    [Fact]
    public void A_prop_in_front_of_the_camera_turns_see_through_until_it_leaves()
    {
        Mission(4);
        var prop = Find("Prop_2");
        var renderer = prop.GetComponent<Renderer>();
        Color colour = renderer.material.color;
        Shader shader = renderer.material.shader;
        Wait(2);
        // A prop 10 units ahead of the camera becomes the detector's current block and gets the
        // transparent color and shader. Moving it to z = -500 restores the saved ones.
        prop.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 10;
        Wait(0.06f);
        var BD = Cam<Blocking_Detector>();
        Assert.Equal(renderer, BD.Current_Block);
        Assert.Equal(BD.Trans_Color, renderer.material.color);
        Assert.Equal(BD.transShader.shader, renderer.material.shader);
        prop.transform.position = new Vector3(0, 0, -500);
        Wait(0.06f);
        Assert.Null(BD.Current_Block);
        Assert.Equal(colour, renderer.material.color);
        Assert.Equal(shader, renderer.material.shader);
    }

    [Fact]
    public void The_minimap_hangs_above_the_driven_vehicle_and_the_camera_eases_to_it()
    {
        Drive(4);
        var truck = Find("Dumpster_Truck").transform;
        // The camera's starting distance to Cam_Position is recorded, and half a second later it
        // must be under half of that.
        float start = Vector3.Distance(Camera.main.transform.position, truck.GetComponent<Truck_Simulator>().Cam_Position.position);
        Wait(0.5f);
        var map = Find("MF").transform;
        // The map sits 100 units above the truck looking straight down, with its up axis along
        // world forward.
        Assert.Equal(truck.position + new Vector3(0, 100, 0), map.position);
        Assert.Equal(new Vector3(0, -1, 0), map.forward);
        Assert.Equal(Vector3.forward, map.rotation * Vector3.up);
        Assert.True(Vector3.Distance(Camera.main.transform.position, truck.GetComponent<Truck_Simulator>().Cam_Position.position) < start / 2);
    }

    [Fact]
    public void The_minimap_turns_round_for_a_truck_not_named_dumpster()
    {
        Mission(4);
        // Renaming the truck before MB closes makes the manager set MF.invert, which flips the
        // map's up axis to world back.
        Find("Dumpster_Truck").name = "Tipper_Truck";
        Run("tap MB Close_Me");
        Wait(0.6f);
        Assert.True(Cam<Game_Manager>().MF.invert);
        Assert.Equal(-Vector3.forward, Find("MF").transform.rotation * Vector3.up);
    }

    [Fact]
    public void Buttons_pulse_models_spin_and_bob_and_wheels_turn_with_rpm()
    {
        Menu();
        var play = Find("Button_Play").transform;
        Wait(0.3f);
        float grown = play.localScale.x;
        // The play button's scale peaks between 1.05 and 1.15 at 0.3 seconds, then shrinks.
        Assert.InRange(grown, 1.05f, 1.15f);
        Wait(0.6f);
        Assert.True(play.localScale.x < grown);

        Run("tap Main_Menu On_Store");
        Wait(0.3f);
        float yaw = Find("Turntable").transform.eulerAngles.y;
        Wait(1);
        // The turntable turns about 30 degrees per second.
        Assert.Equal(30, Mathf.DeltaAngle(yaw, Find("Turntable").transform.eulerAngles.y), 1);

        Run("tap Store_Script On_Main_Menu");
        Wait(0.3f);
        Run("tap Main_Menu On_Level_Clicked 1");
        Wait(0.4f);
        Run("tap Dumpster_Truck Start_Now");
        Wait(0.6f);
        var marker = Get<YAnimator>("Marker");
        Assert.Equal(3 + Mathf.Sin(marker.passedTime), marker.transform.position.y, 3);
        Assert.Null(Find("Pos_Storage").transform.parent);
        var wheel = Get<Wheel_Rotation>("Wheel_Mesh");
        Run("press UpArrow");
        Wait(0.5f);
        float angle = wheel.transform.localEulerAngles.x;
        Wait(0.02f);
        Assert.True(wheel.Relevent_WC.rpm > 10);
        // The wheel turns rpm * 6 degrees per second, with a negative sign. At rpm 100 over 0.02
        // seconds that is -12 degrees.
        Assert.Equal(-wheel.Relevent_WC.rpm * 6 * 0.02f, Mathf.DeltaAngle(angle, wheel.transform.localEulerAngles.x), 3);
    }

    [Fact]
    public void Blink_images_fade_while_on_and_a_canvas_hides_another_when_shown()
    {
        Drive(4);
        var blink = Get<Blink_Script>("Fuel_Blink");
        var image = Get<Image>("Fuel_Blink");
        // The image shows Col_Blank while the blink is off. While it is on, the alpha stays
        // between 0.3 and 0.9, and Stop_Blink restores the blank color.
        Assert.Equal(blink.Col_Blank, image.color);
        blink.Start_Blink();
        Wait(0.1f);
        Assert.InRange(image.color.a, 0.3f, 0.9f);
        Wait(0.5f);
        Assert.Equal(1, blink.Dir);
        blink.Stop_Blink();
        Assert.Equal(blink.Col_Blank, image.color);

        // Mission_Completed shows Canvas_Win, and the camera's main-menu tap hides it again.
        Cam<Game_Manager>().Mission_Completed();
        Assert.True(Active("Canvas_Win"));
        Run("tap Main_Camera On_Main_Menu");
        Assert.False(Active("Canvas_Win"));
    }
}
