// Stand-in for the Unity engine: Camera (nothing is rendered; the replacement shader is kept as a value).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Shader replacementShader;
        public string replacementTag;

        // The first enabled camera in the scene, preferring one tagged "MainCamera" or named "Main Camera".
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Host.objects)
                {
                    if (!go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c == null || !c.enabled) continue;
                    if (go.tag == "MainCamera" || go.name == "Main Camera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public static Camera mainCamera { get { return main; } }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }

        public void ResetReplacementShader()
        {
            replacementShader = null;
            replacementTag = null;
        }
    }
}
