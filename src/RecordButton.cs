/*
 * Starts recording notes from the debug view's start time, either keeping the selected song's
 * existing record data or deleting it first, and dims its image whenever the disk is not stopped.
 * Neither handler checks the disk's mode or a transition, so a click while running still calls
 * Record.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;
using Dortefen.Sound;

public class RecordButton : MonoBehaviour
{
    bool doOnes;

    // 上書きで記録.
    public void OnClickOverwriteRecord()
    {
        SingletonBehaviour<DiskController>.Instance.Record(
            SingletonBehaviour<GameDebugView>.Instance.GetMusicStartTime());
    }

    // もう一度最初から記録.
    public void OnClickNewRecord()
    {
        // This is the only difference from overwriting: the record data for the selected song and
        // difficulty is removed before Record is called.
        PlayMusicDataManager.RemoveRecordMusicData(
            SingletonData<CommonData>.Instance.selectMusicId, 
            SingletonData<CommonData>.Instance.selectMusicSubNo);

        SingletonBehaviour<DiskController>.Instance.Record(
            SingletonBehaviour<GameDebugView>.Instance.GetMusicStartTime());
    }

    /// <summary>
    /// The doOnes flag limits colour writes to the moments the stopped state changes.
    /// </summary>
    protected void Update()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode != DiskController.Mode.Stop)
        {
            if (doOnes == false)
            {
                GetComponent<Image>().color = new Color(0.5882353f, 0.5882353f, 0.5882353f);
                doOnes = true;
            }
        }
        else
        {
            if (doOnes == true)
            {
                doOnes = false;
                GetComponent<Image>().color = Color.white;
            }
        }
    }
}
