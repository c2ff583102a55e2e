using UnityEngine;

// One row of a ManagedScrollList: the list places it through GetRect, binds a data object to it
// through UpdateData and disposes of it through Destroy.
public abstract class ManagedScrollItem : MonoBehaviour
{
    public abstract RectTransform GetRect();

    public abstract void UpdateData<T>(T data) where T : IListData;

    public abstract void Destroy();
}
