/*
 * Checks the database step: on an empty settings table DbHelper.CreateDatabase writes the
 * defaults, and when run again it keeps the saved row instead of resetting it. Emptying the table
 * also wipes the fixture's proxy and output settings, so the test ends by undoing its own changes
 * and calling UseStandIn(2) for the tests that follow.
 */
using MetroApp;
using Xunit;

namespace MetroApp.Tests
{
    [Collection("Program")]
    public class SettingsTests
    {
        private readonly ProgramFixture fixture;

        public SettingsTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DatabaseStepGivesTheDefaultsAndKeepsWhatIsSaved()
        {
            // Main is opened on the program's connection only to empty the table, so
            // CreateDatabase finds no row.
            using (Main db = new Main(DbHelper.dbconnection))
            {
                db.ExecuteCommand("DELETE FROM tblSettings");
            }
            DbHelper.CreateDatabase();

            TblSettings settings = SettingHandler.Settings;
            Assert.Equal("Extreme Quality MP3( 128 Kbits/s 44 khz Stero)", settings.DesiredAudioQuality);
            Assert.Equal("_ (Underline)", settings.OutPutSeparator);
            Assert.Equal(2, settings.NumberOfParallelDownloads);
            Assert.True(settings.Mp3TagUseYoutubeTile);
            Assert.False(settings.OutputIncludeDownloadDate);
            Assert.Equal("No genre", settings.Mp3TagDefaultGenere);
            Assert.Equal(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic), settings.OutputFolder);

            settings.OutputIncludeDownloadDate = true;
            settings.NumberOfParallelDownloads = 5;
            settings.OutputPrefix = "pre";
            SettingHandler.Settings = settings;
            DbHelper.CreateDatabase();

            TblSettings saved = SettingHandler.Settings;
            Assert.True(saved.OutputIncludeDownloadDate);
            Assert.Equal(5, saved.NumberOfParallelDownloads);
            Assert.Equal("pre", saved.OutputPrefix);

            saved.OutputIncludeDownloadDate = false;
            saved.OutputPrefix = "";
            SettingHandler.Settings = saved;
            fixture.UseStandIn(2);
        }
    }
}
