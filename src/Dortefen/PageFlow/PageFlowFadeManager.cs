/*
 * Passes page-flow fade requests to the shared fade singleton, starting every fade on all targets
 * with a fixed duration: 0.3 for normal fades, 1 for the slow fade-in and 3 for the slow fade-out.
 */
namespace Dortefen.PageFlow
{
	public class PageFlowFadeManager : AbstractPageFlowFadeManager
	{
		public override void PlayFadeIn()
		{
			Fade.FadeManager.Instance.PlayAll(Fade.FadeManager.FadeType.In, 0.3f);
		}

		public override void PlayFadeOut()
		{
			Fade.FadeManager.Instance.PlayAll(Fade.FadeManager.FadeType.Out, 0.3f);
		}

		/// <summary>
		/// Both checks return the same IsFade result, so the caller learns only whether some fade
		/// is running, not its direction.
		/// </summary>
		public override bool IsFadeIn()
		{
			return Fade.FadeManager.Instance.IsFade();
		}

		public override bool IsFadeOut()
		{
			return Fade.FadeManager.Instance.IsFade();
		}

		public override void PlaySlowFadeIn()
		{
			Fade.FadeManager.Instance.PlayAll(Fade.FadeManager.FadeType.In, 1);
		}

		public override void PlaySlowFadeOut()
		{
			Fade.FadeManager.Instance.PlayAll(Fade.FadeManager.FadeType.Out, 3);
		}
	}
}
