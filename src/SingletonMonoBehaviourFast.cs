/*
 * Base class for components that should have one instance per type T. Instance finds it lazily on
 * objects tagged GameController. Awake keeps the first instance and destroys any later duplicate.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T>{

  protected static T instance = null;
  protected static readonly string[] findTags = { "GameController" };
  public static T Instance{
    get{
      if (instance == null)
      {
        System.Type t = typeof(T);
        foreach (var tag in findTags)
        {
          var tagObjs = GameObject.FindGameObjectsWithTag(tag);
          for (var i = 0; i < tagObjs.Length; i++)
          {
            // The first tagged object carrying T wins; if none carries it, a warning is logged and
            // null is returned.
            instance = (T)tagObjs[i].GetComponent(t);
            if (instance != null)
            {
              return instance;
            }
          }
        }
        Debug.LogWarning(string.Format("{0} is not found", t.Name));
      }
      return instance;
    }
  }
  protected virtual void Awake()
  {
    CheckInstance();
  }
  protected bool CheckInstance()
  {
    if (instance == null)
    {
      instance = (T)this;
      return true;
    }
    else if (Instance == this)
    {
      return true;
    }
    // This removes only the duplicate component, not its GameObject.
    Destroy(this);
    return false;
  }
}
