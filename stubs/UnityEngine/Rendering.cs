// Stand-in for the 3D engine's rendering, camera, particle and audio components: they hold the values
// the scripts set; particles count while playing, and a played clip is printed.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect;
        public float depth;

        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.Active<Camera>())
                {
                    if (camera.tag == "MainCamera") return camera;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Projector : Behaviour
    {
        public float orthographicSize;
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop = true;
        public float startSize = 1;
        public float emissionRate = 10;
        public bool isPlaying;
        /// <summary>
        /// The count rises by emissionRate times the frame time and particles never expire, whereas
        /// Unity's particleCount is an int of live particles.
        /// </summary>
        public float particleCount;

        internal override void OnAwaken()
        {
            if (playOnAwake) Play();
        }

        internal void Emit(float deltaTime)
        {
            if (isPlaying) particleCount += emissionRate * deltaTime;
        }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { particleCount = 0; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }
}
