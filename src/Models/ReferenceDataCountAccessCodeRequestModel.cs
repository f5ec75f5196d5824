namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// AccessCode割り当てデータ数取得リクエスト
    /// </summary>
    public class ReferenceDataCountAccessCodeRequestModel:RetriveAccessCodeBaseRequestModel
    {
    }
}
