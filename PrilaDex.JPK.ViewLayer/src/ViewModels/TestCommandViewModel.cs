/*
 * Empty view model with a parameterless constructor and a method that does nothing.
 */
namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class TestCommandViewModel : ViewModelBase
    {
        public TestCommandViewModel()
        {

        }

        public void TestMethod()
        {

        }
    }
}
