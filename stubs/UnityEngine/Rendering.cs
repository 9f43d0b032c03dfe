// Stand-in for the Unity engine (not to be had here): cameras, renderers, sprites, particles, animators
// and audio. Nothing is drawn or heard: they keep their values, and a sound played is logged.
using System.Globalization;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public float aspect
        {
            get { return pixelWidth / (float)pixelHeight; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float unit = orthographicSize / (pixelHeight / 2f);
            // Only an unrotated orthographic camera looking along +z is modelled here, while Unity
            // also applies the camera's rotation and handles perspective cameras.
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float unit = orthographicSize / (pixelHeight / 2f);
            return new Vector3((p.x - c.x) / unit + pixelWidth / 2f, (p.y - c.y) / unit + pixelHeight / 2f, p.z - c.z);
        }
    }

    public sealed class Sprite : Object
    {
        public readonly Vector2 size;

        // A blank placeholder: the game's art is missing.
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            size = new Vector2(width, height);
        }

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, size); }
        }
    }

    public class Material : Object
    {
        public Vector2 textureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            // The property name is ignored, so every texture shares one offset, unlike Unity,
            // which keeps an offset for each named texture.
            textureOffset = offset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public Material material = new Material();

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time = 1;
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public float startWidth = 1;
        public float endWidth = 1;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // No particle is ever emitted here, so there are none to clear.
        public void Clear()
        {
        }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;

        public void SetTrigger(string triggerName)
        {
            lastTrigger = triggerName;
        }
    }

    // A named placeholder clip: the game's sounds are missing.
    public sealed class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Debug.Log("sound " + clip.name + " " + volumeScale.ToString(CultureInfo.InvariantCulture));
        }
    }
}
