namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// 最新データ取得リクエスト
    /// </summary>
    public class ReferToLatestDataRequestModel : ReferToDataBaseRequestModel
    {
    }
}
