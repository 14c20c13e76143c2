/*
 * Runs in the editor too. Start gathers the transforms of child Tree components when the list is
 * empty, and setting doIt makes the next Update replace each object with a prefab instance at the
 * same pose, then clear the flag.
 */
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class ChangeObjectToPrefab : MonoBehaviour
{
    public Transform[] objects;
    public Object prefab;
    public bool doIt;

    void Start()
    {
        if (objects == null || objects.Length == 0)
        {
            objects = this.GetComponentsInChildren<Tree>().Select(ob => ob.GetComponent<Transform>()).ToArray();
        }
    }

    void Update()
    {
        if (doIt == true)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                var item = objects[i];
                GameObject go = Instantiate(prefab, item.position, item.rotation) as GameObject;
                go.name = prefab.name;
                go.transform.parent = this.transform;
                // Edit mode does not allow deferred Destroy, so each original is removed at once.
                DestroyImmediate(objects[i].gameObject);
            }

            doIt = false;
        }
    }
}
