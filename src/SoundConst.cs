/// <summary>
/// Holds the default volumes and sound asset names as constants, grouped by the prefix in each
/// value: bgm_ for background music, jgl_ for jingles, se_ for effects, and music_ for the songs
/// played during the game.
/// </summary>
public class SoundConst
{
	/** 音量初期値 */
	public const float DefaultBgmVolume = 0.7f;
	/// <summary>
	/// Both defaults are the same level, 0.7.
	/// </summary>
	public const float DefaultSeVolume = 0.7f;

	/** BGM */
	public const string BgmStory1 = "bgm_story1";					// オープニング
	public const string BgmStory2 = "bgm_story2";					// エンディング
	public const string BgmResult = "bgm_result";					// リザルト
	public const string BgmShop = "bgm_shop";						// 初代
	public const string BgmShop2 = "bgm_shop2";						// セカンド
	public const string BgmSelect = "bgm_select";					// セレクト
	/// <summary>
	/// Only the leading part of a name, not a full asset name like its neighbours; a game song's
	/// name starts with this text.
	/// </summary>
	public const string BgmMusicPrefix = "music_";					// ゲーム中の曲のPrefix

	public const string JglClear = "jgl_clear";						// クリア
	public const string JglRank = "jgl_rank";						// ランク上がり
	public const string JglEpend = "jgl_epend";						// エピローグ

	/** SE */
	public const string SeEnter = "se_enter";						// 強めの決定
	public const string SeEnter2 = "se_enter2";						// 弱め決定
	public const string SeCancel = "se_cancel";						// キャンセル
	public const string SeSelect = "se_select";						// シーン遷移前
	public const string SeNote1 = "se_note1";						// 曲録音中_その1
	public const string SeNote2 = "se_note2";						// 曲録音中_その2
	public const string SeCash = "se_cash";							// 新曲売上発生
	public const string SeCoin = "se_coin";							// 1枚売上発生
	public const string SeDon = "se_don";							// ネームバリュー上昇（した時）
	public const string SeNumup = "se_numup";						// 売上数字が変わるとき
	public const string SeYell = "se_yell";							// 声援リロード時
	public const string SeUfo = "se_ufo";							// 音符UFOキャッチャー出現
	public const string SeClick = "se_click";						// ポップアップ表示時
	public const string SeShout = "se_shout";						// 現在のジャンルのコメント
	public const string SePerfect = "se_perfect";					// パーフェクトマーク
	public const string SeSales = "se_sales";						// 売上集計表示
	public const string SeCure = "se_cure";							// お勧め商品表示
	public const string SeDalbezoLogo = "se_dalbezo_soundlogo";			// サウンドロゴ
}
