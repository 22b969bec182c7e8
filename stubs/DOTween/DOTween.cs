// Stand-in for the DOTween namespace: src imports it and uses nothing from it.
namespace DG.Tweening
{
	internal static class DOTweenNamespace { }
}
