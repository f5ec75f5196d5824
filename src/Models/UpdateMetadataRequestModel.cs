namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// リソース更新リクエスト情報
    /// </summary>
    public class UpdateMetaDataRequestModel : RegistMetadataRequestModel
    {
    }
}
