/*
 * Passes page-flow button sound requests to the sound singletons: decide and cancel use the preset
 * button sounds, while the second decide plays the se_enter2 effect by name.
 */
using Dortefen.Sound;

namespace Dortefen.PageFlow
{
	public class PageFlowSoundManager : AbstractPageFlowSoundManager
	{
		public override void PlayButtonSEDecide()
		{
			SoundPlayManager.Instance.PlayCommonButton();
		}

		public override void PlayButtonSECancel()
		{
			SoundPlayManager.Instance.PlayCancelButton();
		}

		public override void PlayButtonSEDecide2()
		{
			SoundManager.Instance.PlaySE("se_enter2", false);
		}
	}
}
