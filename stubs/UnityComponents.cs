// Stand-in for the Unity engine: sound, sprites, animation and 2D physics, with only the members
// the game's scripts call. Nothing is rendered or heard: a played sound is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return _bools.ContainsKey(name) && _bools[name];
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// The clip played last.
        /// </summary>
        public string clip;

        public void Play()
        {
            Play("default");
        }

        public void Play(string animation)
        {
            clip = animation;
        }
    }

    /// <summary>
    /// Plain gravity and velocity move the transform each frame.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public float angularVelocity;
        public Vector2 velocity;

        // A force acts for one physics step of 0.02 s on a body of 1 kg.
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
        }

        internal void step(float deltaTime)
        {
            velocity = new Vector2(velocity.x, velocity.y - 9.81f * gravityScale * deltaTime);
            transform.position = transform.position + (Vector3)velocity * deltaTime;
        }
    }
}
