// Stand-in for the Unity engine: cameras map the screen orthographically around their x and y, looking down +z.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, Landscape = 3 }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c && c.enabled && go.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Rotation, fieldOfView and the orthographic flag are ignored here, so every camera maps
        /// like an unrotated orthographic one. In Unity, a perspective camera's rays fan out from
        /// its position.
        /// </summary>
        float Unit { get { return 2 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width * 0.5f) * Unit, c.y + (p.y - Screen.height * 0.5f) * Unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / Unit + Screen.width * 0.5f, (w.y - c.y) / Unit + Screen.height * 0.5f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
        }
    }
}
