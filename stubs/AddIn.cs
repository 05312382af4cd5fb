// Stand-in for the host SDK's AddIn assembly: the interface through which the Teamplan
// application starts a C# add-in and calls its toolbar functions.
namespace AddIn
{
    public interface IGarbelioAPPAddIn
    {
        void ApplicationStart(object application);

        void Load();

        void Execute(string function_data);
    }
}
