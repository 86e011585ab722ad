/*
 * Checks that showing MainForm opens its ParamForm holding the default parameters.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zisui.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormOpensTheParameterWindowWithTheDefaults()
        {
            using (var main = new MainForm())
            {
                main.Show();
                Application.DoEvents();

                var param = main.OwnedForms.OfType<ParamForm>().Single();
                Assert.True(param.Visible);
                Assert.Equal(ConvertParam.Default, param.ConvertParam);
            }
        }
    }
}
