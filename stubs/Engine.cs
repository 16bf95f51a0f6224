// Stand-in for the engine's frame loop and its plain 2D physics, for the start (example/) to drive.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The objects of the current scene.
        public static List<GameObject> objects = new List<GameObject>();
        // The start's part: sets up a scene's objects, and adds collisions after the physics.
        public static Action<string> setUp;
        public static Action afterPhysics;
        internal static List<KeyValuePair<Object, float>> later = new List<KeyValuePair<Object, float>>();

        public static void Step()
        {
            if (Application.levelToLoad != null)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    Object.Destroy(go);
                }
                later.Clear();
                Application.loadedLevelName = Application.levelToLoad;
                Application.levelToLoad = null;
                setUp(Application.loadedLevelName);
                Broadcast("Awake");
            }
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            if (Time.timeScale != 0)
            {
                Broadcast("FixedUpdate");
                Physics();
                if (afterPhysics != null)
                {
                    afterPhysics();
                }
            }
            Broadcast("Update");
            Time.time += Time.deltaTime;
            foreach (KeyValuePair<Object, float> pair in later.ToArray())
            {
                if (pair.Value <= Time.time)
                {
                    later.Remove(pair);
                    Object.Destroy(pair.Key);
                }
            }
        }

        // A body on a joint with its motor on takes the motor's speed (a wheel of radius 1);
        // then every body moves by its velocity.
        private static void Physics()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                WheelJoint2D joint = body.gameObject.GetComponent<WheelJoint2D>();
                if (joint && joint.useMotor)
                {
                    body.velocity.x = -joint.motor.motorSpeed * (float)Math.PI / 180;
                }
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.fixedDeltaTime, p.y + body.velocity.y * Time.fixedDeltaTime, p.z);
            }
        }

        private static void Broadcast(string methodName)
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Send(script, methodName);
            }
        }

        // Calls the method, public or private, when the component is a live script that has it.
        internal static void Send(Component c, string methodName, params object[] args)
        {
            if (!(c is MonoBehaviour) || !c)
            {
                return;
            }
            MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
