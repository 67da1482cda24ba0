// Stand-in for NGUI's label, a paid asset: keeps its text.
using UnityEngine;

public class UILabel : Component
{
    public string text;
}
