using UnityEngine;

namespace Assets.Scripts.Singleton
{
    /// <summary>
    /// One component of type T for the whole game: Instance finds the existing one, or makes a GameObject with one.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        protected Singleton() { }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
