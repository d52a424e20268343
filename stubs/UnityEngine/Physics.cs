// Stand-in for the Unity engine's camera, colliders, raycasts and render settings: a plain
// pinhole camera looking along +z, and rays against the axis-aligned boxes of active
// BoxColliders.
using System.Linq;

namespace UnityEngine
{
    public class Camera : MonoBehaviour
    {
        public float fieldOfView = 60;
        public float pixelWidth = 800;
        public float pixelHeight = 480;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Host.scene.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float tanHalf
        {
            get { return (float)System.Math.Tan(fieldOfView * System.Math.PI / 360); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / pixelWidth * 2 - 1) * tanHalf * pixelWidth / pixelHeight;
            float y = (position.y / pixelHeight * 2 - 1) * tanHalf;
            // The ray ignores the camera's rotation and always aims around +z, unlike Unity, where
            // the ray turns with the camera.
            return new Ray(transform.position, new Vector3(x, y, 1));
        }

        /// <summary>
        /// x and y run from 0 to 1 across the view; z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3((d.x / (d.z * tanHalf * pixelWidth / pixelHeight) + 1) / 2, (d.y / (d.z * tanHalf) + 1) / 2, d.z);
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (GameObject g in Host.scene.Where(g => g.activeInHierarchy && ((1 << g.layer) & layerMask) != 0))
            {
                // Only BoxColliders count, as boxes without rotation or scale, and a ray starting
                // inside one hits it at distance 0, unlike Unity, which tests every collider shape
                // and misses colliders containing the origin.
                foreach (BoxCollider box in g.components.OfType<BoxCollider>())
                {
                    Vector3 min = box.transform.position + box.center - box.size * 0.5f;
                    Vector3 max = min + box.size;
                    float near = 0;
                    float far = hitInfo.distance;
                    for (int axis = 0; axis < 3 && near <= far; axis++)
                    {
                        float t1 = (min[axis] - ray.origin[axis]) / ray.direction[axis];
                        float t2 = (max[axis] - ray.origin[axis]) / ray.direction[axis];
                        near = System.Math.Max(near, System.Math.Min(t1, t2));
                        far = System.Math.Min(far, System.Math.Max(t1, t2));
                    }
                    if (near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit { collider = box, distance = near };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }
}
