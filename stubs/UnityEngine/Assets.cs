// Stand-in for the Unity engine (ScriptableObject, Sprite, Material, Shader): a plain stand-in that lets the project's
// code run; no rendering, physics or sound. Assets are blank and named; nothing is drawn.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public class Shader : Object
    {
        internal Shader()
        {
        }

        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
    }
}
