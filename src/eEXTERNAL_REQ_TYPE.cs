/// <summary>
/// 
/// 外部デバイス等のプロパティ設定、設定要求を行うための列挙体
///
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
    //初期化
    Initialize,
    
    //In-App購入用のリストを取得するAPIを叩く
    GetInAppData,
    
    //消費型のIn-App購入
    InAppConsumable,
    
    //非消費型のIn-App購入
    InAppNonConsumable,
    
    //AD:AdMobの表示
    Show_Banner_Top_Ads,
    /// <summary>
    /// Values are implicit and follow declaration order, so inserting a member shifts every later
    /// value.
    /// </summary>
    Show_Banner_Bottom_Ads,

    //AD:AdMobの強制フルスクリーン表示
    Show_FullScreen_Ads,

    //AD:AdAmobの非表示
    Hide_Banner_Ads,

    //AD:AdfurikunのAd表示
    Show_Video_Ads,

    //Score送信
    Send_Score,

    //Achievement送信
    Send_Achievement,

    //Flurry利用
    Send_Flurry,

    //Score表示
    Show_Score,

    //Achievement表示
    Show_Achievement,

    //Rate Application
    RateApplication,

    // Popup表示
    ShowPopup,

    //CenterMenuボタン（Facebook）
    Facebook,

    //CenterMenuボタン（Twitter)
    Twitter,

    //CenterMenuボタン（MoreGames）
    MoreGames,

    //デバイスのボタン
    ApplicationQuit,

    ShareScreen,

    //ローディングの表示非表示制御
    StartLoadingScreen,
    /// <summary>
    /// Counterpart of StartLoadingScreen; issue it to hide the loading screen.
    /// </summary>
    StopLoadingScreen,

    //GoogleAnalytics制御
    GoogleAnalyticsScreen,
    GoogleAnalyticsEvent,

    //ShareScore On FaceBOOK
    ShareScoreOnFaceBook,

    //LiveTileNotify
    sendLiveTileNotify,

    //Giftiz
    showGiftiz,
    /// <summary>
    /// Counterpart of showGiftiz, reporting a finished mission. The trailing comma is legal in C#
    /// enums.
    /// </summary>
    giftizMissionDone,
}
