/*
 * Graphic that builds an empty mesh and skips dirty marking, so it draws nothing but can still
 * take UI raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaycastTarget : Graphic
{
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }
    protected override void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
}
