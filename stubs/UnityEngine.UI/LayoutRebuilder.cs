// Stand-in for Unity's UI (UnityEngine.UI.LayoutRebuilder): a forced rebuild runs the layout groups' input calculation under the root, children first.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            var groups = layoutRoot.GetComponentsInChildren<LayoutGroup>();
            for (int i = groups.Length - 1; i >= 0; i--)
                groups[i].CalculateLayoutInputHorizontal();
        }
    }
}
