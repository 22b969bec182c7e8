/*
 * Fills a debug dropdown with every music setting entry and switches the selected song and
 * difficulty when a new entry is picked. Options are built in the same order as
 * MusicMasterDataManager.musicSettingData, so an option index is also an array index, which both
 * conversion helpers rely on. Picking a different entry writes the id and sub number into
 * CommonData, reloads BGM and note data, stops the disk and reinitialises the debug and main game
 * views.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Dortefen.Sound;

public class GameDebugDropdown : MonoBehaviour
{
    public Dropdown dropdown;

    void Awake()
    {
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        foreach (MusicMasterDataManager.MusicSettingData settingData in MusicMasterDataManager.musicSettingData)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = settingData.GetMusicDataFileName();
            options.Add(option);
        }

        dropdown.options = options;
        // If setting the initial value raises the listener, the entry either matches the current
        // selection or is out of range, so nothing is reloaded.
        dropdown.onValueChanged.AddListener(OnChangeMusic);
        dropdown.value = MusicDataToDropdownIndex();
    }

    public void OnChangeMusic(int value)
    {
        bool isChanged = false;

        MusicMasterDataManager.MusicSettingData settingData = DropdownIndexToMusicData(value);
        if (settingData != null)
        {
            // Only a different id or sub number counts as a change; reselecting the current entry
            // rewrites the same values and reloads nothing.
            if (SingletonData<CommonData>.Instance.selectMusicId != settingData.musicId ||
                SingletonData<CommonData>.Instance.selectMusicSubNo != settingData.subNo)
            {
                isChanged = true;
            }

            SingletonData<CommonData>.Instance.selectMusicId = settingData.musicId;
            SingletonData<CommonData>.Instance.selectMusicSubNo = settingData.subNo;
        }

        if (isChanged)
        {
            // The new song's sound and note data are loaded before the disk is stopped and the
            // views are rebuilt.
            SoundManager.Instance.LoadBGM("MusicSound/" +
                SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(
                    SingletonData<CommonData>.Instance.selectMusicId,
                    SingletonData<CommonData>.Instance.selectMusicSubNo).GetMusicSoundFileName(), true);

            SingletonBehaviour<PlayMusicDataManager>.Instance.LoadMusicData(
                SingletonData<CommonData>.Instance.selectMusicId,
                SingletonData<CommonData>.Instance.selectMusicSubNo);

            SingletonBehaviour<DiskController>.Instance.Stop(false);
            SingletonBehaviour<GameDebugView>.Instance.Init();
            SingletonBehaviour<MainGameContentsView>.Instance.Init(SingletonData<CommonData>.Instance.selectMusicId);
        }
    }

    private int MusicDataToDropdownIndex()
    {
        int index = 0;
        foreach (MusicMasterDataManager.MusicSettingData settingData in MusicMasterDataManager.musicSettingData)
        {
            if (settingData.musicId == SingletonData<CommonData>.Instance.selectMusicId &&
                settingData.subNo == SingletonData<CommonData>.Instance.selectMusicSubNo)
            {
                // The loop stops at the first entry matching both id and sub number; with no match
                // it runs out and returns the entry count, one past the last index.
                break;
            }
            index++;
        }
        return index;
    }

    private MusicMasterDataManager.MusicSettingData DropdownIndexToMusicData(int index)
    {
        MusicMasterDataManager.MusicSettingData settingData = null;
        // An index outside the array yields null, which OnChangeMusic treats as no selection.
        if (index >= 0 && index < MusicMasterDataManager.musicSettingData.Length)
        {
            settingData = MusicMasterDataManager.musicSettingData[index];
        }
        return settingData;
    }
}
