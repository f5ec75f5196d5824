/*
 * Object kinds a variable belongs to; the values set sort order, with Controller first.
 */
namespace CaoProv.PELVITIA.IoTPlatform
{
    /// <summary>
    /// 親オブジェクト種別
    /// </summary>
    public enum ParentObjectType : int
    {
        Controller = 0,
        Task = 1,
        Robot = 2,
        Extension = 3,
        File = 4,
    }
}
