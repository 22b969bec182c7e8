/*
 * Turns the three tap inputs into note recording or gameplay according to the disk controller's
 * mode, and plays a tap effect for each new touch. In Record mode a press saves a time point of
 * that tap's kind, and the bottom tap's release saves a charge note's end. In Play mode each press
 * raises the shared charge count and fires, and each release lowers it, so InputChargeManager
 * knows when no tap is held. Update handles only the touch feedback; the tap handlers are public
 * and not called from this class.
 */
using UnityEngine;

using Dortefen.PageFlow;
using Dortefen.Debug;

public class GameTapController : MonoBehaviour
{
    public KeyCode tap1AndRecordNoteKeyCode = KeyCode.Z;
    public KeyCode tap2AndRecordStarKeyCode = KeyCode.X;
    public KeyCode tap2AndRecordStarKeyCode2 = KeyCode.V;
    public KeyCode tap3AndRecordChargeKeyCode = KeyCode.C;

    public KeyCode stopRecordKeyCode = KeyCode.Q;

    private Vector3 tempVector3 = new Vector3();

    /// <summary>
    /// Writes into one reused field and returns it; Vector3 is a struct, so the caller receives a
    /// copy.
    /// </summary>
    private Vector3 SetVector3(float x, float y, float z)
    {
        tempVector3.x = x;
        tempVector3.y = y;
        tempVector3.z = z;
        return tempVector3;
    }

    void Update()
    {
        TapEffect();
    }

    public void OnLeftTap()
    {
        // Record and Play are checked separately against the same mode, so in any other mode a
        // press does nothing.
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Record)
        {
            SingletonBehaviour<DiskController>.Instance.SaveMusicNoteTimePoint();
        }

        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
        {
            // TapDown runs before Fire, so the charge count already includes this press when Fire
            // runs.
            SingletonBehaviour<InputChargeManager>.Instance.TapDown();

            SingletonBehaviour<DiskController>.Instance.Fire();
        }
    }

    public void OnRightTap()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Record)
        {
            SingletonBehaviour<DiskController>.Instance.SaveMusicStarTimePoint();
        }

        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
        {
            SingletonBehaviour<InputChargeManager>.Instance.TapDown();

            SingletonBehaviour<DiskController>.Instance.Fire();
        }
    }

    public void OnBottomTap()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Record)
        {
            SingletonBehaviour<DiskController>.Instance.SaveMusicChargeNoteTimeStartPoint();
        }

        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
        {
            SingletonBehaviour<InputChargeManager>.Instance.TapDown();

            SingletonBehaviour<DiskController>.Instance.Fire();
        }
    }

    public void OnLeftTapUp()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
        {
            // Each Play-mode release undoes one press; the disk is notified only when the count
            // drops to zero.
            SingletonBehaviour<InputChargeManager>.Instance.TapUp();
        }
    }

    public void OnRightTapUp()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
        {
            SingletonBehaviour<InputChargeManager>.Instance.TapUp();
        }
    }

    public void OnBottomTapUp()
    {
        // Only the bottom tap acts on release in Record mode, pairing with the charge start saved
        // on press.
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Record)
        {
            SingletonBehaviour<DiskController>.Instance.SaveMusicChargeNoteTimeEndPoint();
        }

        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
        {
            SingletonBehaviour<InputChargeManager>.Instance.TapUp();
        }
    }

    void TapEffect()
    {
        // タップチェック
        Camera cam = GameObjectManager.GetUICameraObj();
        // Every touch that began this frame gets its own effect, so a multi-touch plays several.
        foreach (Touch t in Input.touches)
        {
            if (t.phase == TouchPhase.Began)
            {
                // The screen point with z 0 plus the camera's forward times 10; for a camera
                // facing straight along +z this gives depth 10, which ScreenToWorldPoint reads as
                // distance in front of the camera.
                Vector3 point =
                 cam.ScreenToWorldPoint(SetVector3(t.position.x, t.position.y, 0) + cam.transform.forward * 10);

                // タップエフェクト再生
                SingletonBehaviour<TapEffectPlayer>.Instance.PlayTapEffect(point);

                // モンスターのアニメーション再生
                SingletonBehaviour<MonsterSkinAnimationPlayer>.Instance.TapPlay();
            }
        }
    }
}
