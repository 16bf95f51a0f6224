/*
 * Drives a 2D car's wheel motors from touch or vertical-axis input and burns the fuel shared
 * through GUI_Element. Awake keeps only the car whose index_car matches the saved "id_car". Start
 * turns the saved per-car power and spring levels into motor limits and wheel masses. On each
 * physics step, FixedUpdate reads input, accelerates or brakes the motor within a cap, and copies
 * the motor to the joints or switches the motors off. It also sets the engine pitch. Entering a
 * "Shop" trigger sets doings to 3, and that stops driving.
 */
using UnityEngine;


public class Car_Control : MonoBehaviour
{
    public int index_car;
    public WheelJoint2D[] Joint_move;
    public float spring_wheel;
    public float wheel_forvard_factor;
    public GameObject[] wheel_forvard;
    public GameObject[] wheel_back;
    /// <summary>
    /// JointMotor2D is a struct, so changes take effect only when it is assigned to each joint's
    /// motor.
    /// </summary>
    private JointMotor2D car_motor;
    public int audioClipSpeed;
    public int car_power;
    private int id_car;
    private int power;
    private int spring;
    /// <summary>
    /// Static, and overwritten on every physics step by the car that remains.
    /// </summary>
    public static float speed;
    private float input_move;
    private Vector2 touch_position;
    void Awake()
    {
        id_car = PlayerPrefs.GetInt("id_car");
        // Only one car prefab in the scene survives. Every other one is destroyed.
        if (index_car != id_car)
        {
            Destroy(gameObject);
        }

    }
    void Start()

    {
        id_car = PlayerPrefs.GetInt("id_car");
        power = PlayerPrefs.GetInt("power" + id_car);
        spring = PlayerPrefs.GetInt("spring" + id_car);

        // For example, car_power 300 and power level 2 give a torque of 420.
        car_motor.maxMotorTorque = car_power + power * 60;

        // Each spring level lowers the base mass. For example, with a base of 10 and level 3, the
        // rear wheels get 7 and the front wheels get 7 times the factor.
        spring_wheel = spring_wheel - spring;

        for (int i = 0; i < wheel_forvard.Length; i++)
        {
            wheel_forvard[i].rigidbody2D.mass = spring_wheel * wheel_forvard_factor;
        }
        for (int i = 0; i < wheel_back.Length; i++)
        {
            wheel_back[i].rigidbody2D.mass = spring_wheel;
        }


    }

    void FixedUpdate()
    {
        speed = rigidbody2D.velocity.magnitude;


        // Input is read only while there is fuel and doings is 0. Otherwise input_move keeps its
        // last value.
        if (GUI_Element.fuel > 0 & GUI_Element.doings == 0)
        {

            input_move = 0;
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    touch_position = Input.GetTouch(i).position;

                    // This is the bottom-right zone: x above about 83% of the width and y below
                    // about 29% of the height. input_move is reset each step, so it adds up only
                    // across touches, not over time. At a 0.02 step, each touch adds 0.2.
                    if (touch_position.x > Screen.width / 1.2 && touch_position.y < Screen.height / 3.5f && input_move < 1)
                    {

                        input_move = input_move + Time.deltaTime * 10f;
                    }

                    // The bottom-left zone, below 20% of the width, pushes input the other way.
                    if (touch_position.x < Screen.width / 5 && touch_position.y < Screen.height / 3.5f && input_move > -1)
                    {

                        input_move = input_move - Time.deltaTime * 10f;
                    }

                }


            }
            else
            {
                 input_move = Input.GetAxis("Vertical");//управление
            }


        }

        if (GUI_Element.fuel > 0 & GUI_Element.doings == 0)
        {
			if(Mathf.Abs(input_move) != 0)
			{
				// Fuel burns at 2 per second of physics time. At a 0.02 step, that is 0.04 per
				// step.
				GUI_Element.fuel = GUI_Element.fuel  - Time.fixedDeltaTime * 2; //расход топлива за время движения
			}
			
			
            // The cap is car_power + power*50. Lerp clamps t, so each step changes the speed by
            // cap*min(1, dt*(1+power))*input. For example, a cap of 400 with power 1 gives 16 per
            // step.
            if (Mathf.Abs(car_motor.motorSpeed) < car_power + power * 50) //ограничение максимума
            {
                car_motor.motorSpeed = car_motor.motorSpeed - Mathf.Lerp(0, car_power + power * 50, Time.deltaTime * (1 + power)) * input_move; // ускорение в мотор
            }
            else
            {
                if (Mathf.Abs(input_move) < 0.1f)
                {
                    // At the cap with almost no input, speed is set to -car_power/2 using integer
                    // division, so 301 gives -150.
                    car_motor.motorSpeed = - car_power / 2; // плавное торможение 
                }
            }

        }
        else
        {
          
            car_motor.motorSpeed = 0; // если кочился бензин устанавливаем мотор в 0 
            
            for (int i = 0; i < Joint_move.Length; i++) // и даём joint-ам новые установки motor-а 
            {
                Joint_move[i].motor = car_motor;
            }
        }

        // The single & evaluates both sides. Joints get the new motor only while there is input
        // and the motor is turning.
        if (input_move != 0 & car_motor.motorSpeed != 0) // если движение велись тогда применить новые установки motor-а 
        {
            for (int i = 0; i < Joint_move.Length; i++)
            {
                Joint_move[i].motor = car_motor;
            }
        }
        else
        {
           if(GUI_Element.fuel  > 0 & GUI_Element.doings == 0)
           {

               for (int i = 0; i < Joint_move.Length; i++)
               {
                   // With fuel left but no drive, the motors are switched off so the wheels roll
                   // freely.
                   Joint_move[i].useMotor = false;//  выключить  motor
               }
           }
        }

        // Float division, clamped to between 1 and 3. For example, speed 20 with audioClipSpeed 10
        // gives a pitch of 2.
        audio.pitch = Mathf.Clamp(speed / audioClipSpeed, 1, 3);
    }
    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Shop")
        {
            GUI_Element.doings = 3;
        }
    }
}
