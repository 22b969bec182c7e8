using UnityEngine;
using Dortefen.Localize;

/// <summary>
/// Lobiコミュニティの処理を管理する
/// </summary>
public class LobiCommunityManager : SingletonBehaviour<LobiCommunityManager> 
{
    /// <summary>
    /// プラットフォームネイティブ
    /// </summary>
    private LobiCommunityInterface _interface;

    private LobiCommunityInterface Interface
    {
        get
        {
            if (_interface == null)
            {
#if UNITY_ANDROID
                _interface = new AndroidLobiCommunityInterface();
#else
                _interface = new LobiCommunityStab();
#endif
            }

            return _interface;
        }
    }

    public void OpenOfficialCommunity()
    {
        if (SingletonBehaviour<DebugManager>.Instance.useLobiCommunity)
        {
            Interface.OpenOfficialCommunity();
        }
    }

    private class LobiCommunityStab : LobiCommunityInterface
    {
        public void OpenOfficialCommunity()
        {
            Debug.LogWarning("Editor上では動作なし");
        }
    }
}
