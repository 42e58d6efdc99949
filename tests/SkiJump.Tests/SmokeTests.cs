using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void InstantiateClonesTheHierarchyAndPointsInnerReferencesAtTheClone()
    {
        EngineHost.Reset();
        GameObject root = new GameObject("Root");
        GameObject child = new GameObject("Child");
        child.transform.SetParent(root.transform, false);
        UnityEngine.UI.Button button = child.AddComponent<UnityEngine.UI.Button>();
        button.targetGraphic = child.AddComponent<UnityEngine.UI.Image>();

        GameObject copy = Object.Instantiate(root);

        UnityEngine.UI.Button copied = copy.GetComponentInChildren<UnityEngine.UI.Button>();
        Assert.NotSame(button, copied);
        Assert.Same(copied.GetComponent<UnityEngine.UI.Image>(), copied.targetGraphic);
        Object.DestroyImmediate(copy);
        Assert.True(copy == null);
    }
}
