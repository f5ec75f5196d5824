// Stand-in for the CAO engine's COM type library: the controller's event source interface, which
// the provider names in its ComSourceInterfaces attribute and never raises.
namespace CAOPROVLib
{
    public interface _ICaoProvControllerEvents
    {
    }
}
