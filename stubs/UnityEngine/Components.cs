// Stand-in for the Unity engine: the components, assets and UI the scripts use, written from their calls, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        // Moves its object each frame.
        public Vector2 velocity;
    }

    // A circle.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    // An orthographic view of a fixed screen of 800 x 600 pixels.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float unitsPerPixel => 2 * orthographicSize / 600;

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3(position.x - 400, position.y - 300) * unitsPerPixel + new Vector3(0, 0, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(400 + offset.x / unitsPerPixel, 300 + offset.y / unitsPerPixel, offset.z);
        }
    }

    public class AudioClip : Object
    {
    }

    // No audio device here: playing a clip records it.
    public class AudioSource : Component
    {
        public static List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => played.Add(clip);
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// Ignores rect, pivot and pixelsPerUnit, unlike Unity, where they set the sprite's area,
        /// origin and size.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public enum FilterMode
    {
        Point
    }

    public class Texture2D : Object
    {
        public int width, height;
        public FilterMode filterMode;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>
        /// Empty, unlike Unity's Apply, which uploads the pixel changes to the GPU; here GetPixels
        /// reads the array directly.
        /// </summary>
        public void Apply()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class Slider : Component
    {
        public float value;
    }
}
