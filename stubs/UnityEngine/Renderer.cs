// Stand-in for the Unity engine (renderers, cameras, canvases, text meshes): components that hold their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Renderer : Component
    {
        Material[] shared = { new Material(null) };
        bool copied;

        public bool enabled { get; set; } = true;

        // As in Unity, the first use of material/materials gives this renderer its own copies.
        public Material[] materials
        {
            get
            {
                if (!copied)
                {
                    copied = true;
                    shared = Array.ConvertAll(shared, m => m == null ? null : (Material)Instantiate(m));
                }
                return shared;
            }
        }

        public Material material
        {
            get { return materials[0]; }
            set
            {
                copied = true;
                shared[0] = value;
            }
        }

        public Material sharedMaterial
        {
            get { return shared[0]; }
            set { shared[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public Mesh sharedMesh { get; set; }

        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public TextAnchor anchor { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                    if (((Camera)o).isActiveAndEnabled && ((Camera)o).tag == "MainCamera") return (Camera)o;
                return null;
            }
        }

        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        // A perspective camera at the transform looking down its forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(local.z) < 1e-6f) return new Vector3(0f, 0f, local.z);
            float nx = local.x / (local.z * TanHalf * Aspect), ny = local.y / (local.z * TanHalf);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            Vector3 dir = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
            // The ray starts at the camera's position, whereas Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }

        /// <summary>
        /// This does nothing, as nothing here is laid out or drawn, whereas Unity rebuilds the
        /// layout and geometry of all canvases on this call.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        static Vector2 ToScreen(Camera cam, Vector3 world)
        {
            return cam == null ? new Vector2(world.x, world.y) : (Vector2)cam.WorldToScreenPoint(world);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return ToScreen(cam, worldPoint); }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = screenPoint;
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                Vector3 normal = rect.rotation * Vector3.forward;
                float denom = Vector3.Dot(normal, ray.direction);
                if (Math.Abs(denom) < 1e-6f) return false;
                float t = Vector3.Dot(normal, rect.position - ray.origin) / denom;
                if (t < 0f) return false;
                world = ray.GetPoint(t);
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
