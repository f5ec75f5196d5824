namespace CaoProv.PELVITIA.IoTPlatform.Models
{
    /// <summary>
    /// Shared fields for retrieval requests: the resource to query and a filter expression, both of
    /// which may be null.
    /// </summary>
    public class RetrieveBaseRequestModel : BaseRequestModel
    {
        /// <summary>
        /// get or set ResourcePath
        /// </summary>
        public string ResourcePath { get; set; }
        /// <summary>
        /// get or set Filter
        /// </summary>
        public string Filter { get; set; }
    }

    /// <summary>
    /// Data request model
    /// </summary>
    public class RetrieveDataRequestModel : RetrieveBaseRequestModel
    {
        /// <summary>
        /// get or set Extension 
        /// </summary>
        public string Extension { get; set; }
        /// <summary>
        /// get or set Limit
        /// </summary>
        public int? Top { get; set; }
        /// <summary>
        /// get or set Offset
        /// </summary>
        public int? Skip { get; set; }
        /// <summary>
        /// get or set Select
        /// </summary>
        public string Select { get; set; }
    }

    /// <summary>
    /// Data request model
    /// </summary>
    public class RetrieveDataCountRequestModel : RetrieveBaseRequestModel
    {
    }
}
