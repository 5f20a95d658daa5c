// Stand-in for 2D Toolkit: a text mesh, and a sprite that knows its sprite's name and sorting order.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dSprite : MonoBehaviour
{
    public int SortingOrder;

    public string spriteName { get; private set; }

    public void SetSprite(string name) => spriteName = name;
}
