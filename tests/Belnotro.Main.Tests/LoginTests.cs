using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Domain;
using Xunit;

namespace Belnotro.Main.Tests
{
    [Collection(ProgramCollection.Name)]
    public class LoginTests
    {
        /// <summary>
        /// The fixture parameter puts the test in the collection's shared program, though it is
        /// unused.
        /// </summary>
        public LoginTests(ProgramFixture fixture)
        {
        }

        [Fact]
        public void TheLicenceServerRefusesTheLoginWithTheProgramsMessage()
        {
            int daysLeft;
            bool paid;
            string error;
            Assert.False(SecurityService.VerifyUsernameAndPassword("tester", "secret", out daysLeft, out paid, out error));
            Assert.Equal("Your Username and Password do not match those registered with Belnotro.", error);
            // A refused login leaves no stored user.
            Assert.Null(UserPreferencesManager.GetUser("tester"));
        }
    }
}
