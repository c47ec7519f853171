/*
 * Routes on-screen control events to whichever vehicle is active: a truck (Truck_Simulator) or an
 * excavator (Excavator_Movement plus Excavator_Simulator). OnEnable_Truck and OnEnable_Excavator
 * swap the active references, disable the other vehicle's components, and show the matching input
 * canvas. The OnDisable methods clear the references and hide the canvas. Drive buttons go to EM
 * when it is set and to TS otherwise, so one of the two must be assigned whenever a drive button
 * fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class Input_Control : MonoBehaviour {

    //Input Control For Truck
    public Truck_Simulator TS;

    //Input Control For Excavator
    public Excavator_Movement EM;
    public Excavator_Simulator ES;

    public GameObject Canvas_Input_Truck;
    public GameObject Canvas_Input_Excavator;

    public Scrollbar S_Arm;
    public Scrollbar S_Body;
    public Scrollbar S_Wrist;

    public Mission_Brief MB;

    public GameObject Handbrakes;

    void Awake() {
        //Hide Inputs at the starting of mission
        Canvas_Input_Truck.SetActive(false);
        Canvas_Input_Excavator.SetActive(false);
    }

    public void OnEnable_Excavator(Excavator_Movement em, Excavator_Simulator es) {
        ES = es;
        EM = em;

        if (TS)
        {
            TS.enabled = false;
        }
        // The truck is disabled and its reference dropped so that only the excavator receives
        // drive input.
        TS = null;
        Canvas_Input_Excavator.SetActive(true);
    }

    public void OnDisable_Excavator() {
        // Only EM is cleared here; ES keeps its reference until OnEnable_Truck disables and clears
        // it.
        EM = null;
        Canvas_Input_Excavator.SetActive(false);
    }

    public void OnEnable_Truck(Truck_Simulator ts) {
        Canvas_Input_Truck.SetActive(true);
        TS = ts;

        if (EM) {
            EM.enabled = false;
        }

        if (ES)
        {
            ES.enabled = false;
        }

        // Both excavator references are dropped so that the EM check in each drive method routes
        // input to TS.
        EM = null;
        ES = null;
    }

    public void OnDisable_Truck() {
        TS = null;
        Canvas_Input_Truck.SetActive(false);
    }

    //***************** Truck Inputs *****************//
    public void OnAccelerator_Press() {
        // EM takes priority: when an excavator is set it gets the event, otherwise the truck does.
        if (EM)
        {
            EM.Apply_Accelerate();
        }
        else {
            TS.Apply_Accelerate();
        }
    }

    public void OnAccelerator_Release() {
        if (EM)
        {
            EM.No_Force();
        }
        else
        {
            TS.No_Force();
        }
    }

    public void OnBrake_Press() {
        if (EM)
        {
            EM.Apply_Brake();
        }
        else
        {
            TS.Apply_Brake();
        }
    }

    public void OnBrake_Release() {
        if (EM)
        {
            EM.No_Force();
        }
        else
        {
            TS.No_Force();
        }
    }

    public void OnLeft_Press() {

        if (EM)
        {
            EM.Turn_Left();
        }
        else
        {
            TS.Turn_Left();
        }
    }

    public void OnLeft_Release() {

        if (EM)
        {
            EM.Go_Streight();
        }
        else
        {
            TS.Go_Streight();
        }
    }

    public void OnRight_Press() {
        if (EM)
        {
            EM.Turn_Right();
        }
        else
        {
            TS.Turn_Right();
        }
       
    }

    public void OnRight_Release() {
        if (EM)
        {
            EM.Go_Streight();
        }
        else
        {
            TS.Go_Streight();
        }
    }

    public void OnHandBrake() {
        // The handbrake, arm, body and wrist handlers have no null check, so EM or ES must be
        // assigned when they are called.
        EM.Change_HB();
    }

    //***************** Excavator Inputs *****************//

    public void OnArm_Release() {
        ES.Release_Arm();
    }

    public void OnBody_Release() {
        ES.Release_Body();
    }

    public void OnWrist_Release() {
        ES.Release_Wrist();
    }

    public void CycleCam_Truck() {
        // Each camera button calls its own vehicle directly, so that vehicle's reference must be
        // set.
        TS.Cycle_Camera();
    }

    public void CycleCam_Excavator() {
        EM.Cycle_Camera();
    }
}
