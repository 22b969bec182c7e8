using UnityEngine;
using UnityEngine.UI;
using Localization = Dortefen.Localize.Localization;

namespace Dortefen.Localize {

	/// <summary>
	/// Very basic script that can be used to localize anything.
	/// Searches the widgets localization for a key of the same name,
	/// then sets the values of some common fields with the same name.
	/// </summary>

	[AddComponentMenu("Dortefen/Localize/UILocalize")]
	[ExecuteInEditMode]
	public class UILocalize : MonoBehaviour {
		public string key;
        private bool mStarted = false;

		/// <summary>
		/// Setter only. Null or empty values are ignored, so the current text or sprite stays. Only
		/// the first of Text, Image, SpriteRenderer and TextMesh found is updated, in that order.
		/// </summary>
		public string value {
			set {
				if (!string.IsNullOrEmpty(value)) {
                    Text tex        = GetComponent<Text>();
                    Image image       = GetComponent<Image>();
                    SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
                    TextMesh mesh = GetComponent<TextMesh>();
                    if (tex!=null) { tex.text = value; SetDirty(tex); }
                    else if (image != null)
					{
                        // Sprite values are split at the last slash: "UI/Icons/star" loads the
                        // sprites under "UI/Icons" and picks "star". With no slash, nothing
                        // changes.
                        int i = value.LastIndexOf("/");
                        if(i != -1){
                            Sprite sprite = LoadSprite(value.Substring(0,i), value.Substring(i+1));
                            if (sprite!=null)
                            {
                                image.sprite = sprite;
                                SetDirty(image);
                            }
                        }
                    }
                    else if(spriteRenderer != null){
                        int i = value.LastIndexOf("/");
                        if(i != -1){
                            Sprite sprite = LoadSprite(value.Substring(0,i), value.Substring(i+1));
                            if (sprite!=null)
                            {
                                spriteRenderer.sprite = sprite;
                                SetDirty(spriteRenderer);
                            }
                        }
                    }
                    else if (mesh!=null) { mesh.text = value; SetDirty(mesh); }
				}
			}
		}

        private void SetDirty (Object target) {
        }

        private Sprite LoadSprite(string fileName, string spriteName){
            // Loads every sprite at the path on each call. Array.Find returns null when no name
            // matches, and the caller then keeps the old sprite.
            var sprites = Resources.LoadAll<Sprite>(fileName);
            return System.Array.Find(sprites, sprite => sprite.name.Equals(spriteName));
        }

		void OnEnable()
		{
            // The first enable comes before Start and is skipped because Start localizes. Later
            // re-enables refresh the value.
            if(mStarted)
                OnLocalize();
		}

		void Start()
		{
            mStarted = true;
            OnLocalize();
		}

		public void OnLocalize ()
		{
			// With no key, the Text's current text becomes the key and is stored. Later calls
			// reuse it after the text has been replaced by the translation.
			if (string.IsNullOrEmpty(key))
			{
				Text lbl = GetComponent<Text>();

				if (lbl != null)
				{
					// If no key was specified, use the actual text as the key
					key = lbl.text;
				}
			}

            // If we still don't have a key, leave the value as blank
            if (!string.IsNullOrEmpty(key)) {
                // Retrieve the key's value from the table
                value = Localization.Get(key);
            }
		}
	}
}
