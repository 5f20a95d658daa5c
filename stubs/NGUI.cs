// Stand-in for NGUI: labels, textures, a grid that lays its children out in a column, and
// NGUITools.AddChild. NGUI sends OnClick to a clicked object; the host does that here.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 1;

    public void Reposition()
    {
        for (int i = 0; i < transform.children.Count; i++)
        {
            transform.children[i].position = transform.position + new Vector3(0, -cellHeight * i, 0);
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}
