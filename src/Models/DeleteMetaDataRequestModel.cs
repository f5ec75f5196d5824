namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// Request shape for deleting stored metadata, addressed by resource path.
    /// </summary>
    public class DeleteMetaDataRequestModel : BaseRequestModel
    {
        /// <summary>
        /// get or set ResourcePath
        /// </summary>
        public string ResourcePath { get; set; }
    }
}
