/*
 * Checks that confirming ZpracujMenu returns the values it was built with and limits the threshold
 * and grid size.
 */
namespace Bludiste.Tests
{
    using Xunit;

    /// <summary>
    ///     Pravidla menu zpracuj: zadané hodnoty, jejich potvrzení a omezení.
    /// </summary>
    public class ZpracujMenuTests
    {
        [Fact]
        public void Potvrzeni_VratiZadaneHodnoty()
        {
            using (ZpracujMenu menu = new ZpracujMenu(false, true, false, 150, 10))
            {
                menu.Show();
                // With Canny off, the threshold text box is disabled.
                Assert.False(menu.Controls.Find("prahText", true)[0].Enabled);
                menu.AcceptButton.PerformClick();

                Assert.True(menu.Zpracovat);
                Assert.False(menu.Zaostri);
                Assert.True(menu.Sobel);
                Assert.False(menu.Canny);
                Assert.Equal(150, menu.Prah);
                Assert.Equal(10, menu.VelikostMrizky);
            }
        }

        /// <summary>
        /// Threshold 401 becomes 400 and grid size 2 becomes 4. Threshold 0 becomes 1 and size 101
        /// becomes 100. The limits shown are 1 and 400 for the threshold and 4 and 100 for the
        /// size.
        /// </summary>
        [Theory]
        [InlineData(401, 2, 400, 4)]
        [InlineData(0, 101, 1, 100)]
        public void Potvrzeni_OmeziPrahAVelikost(int prah, int velikostMrizky, int omezenyPrah, int omezenaVelikost)
        {
            using (ZpracujMenu menu = new ZpracujMenu(true, false, true, prah, velikostMrizky))
            {
                menu.Show();
                menu.AcceptButton.PerformClick();

                Assert.Equal(omezenyPrah, menu.Prah);
                Assert.Equal(omezenaVelikost, menu.VelikostMrizky);
            }
        }
    }
}
