/*
 * Each get reads the settings row anew from the database, and each set writes it through DbHelper.
 */
namespace MetroApp
{
    public class SettingHandler
    {

        public static TblSettings Settings
        {
            get
            {
                return DbHelper.LoadSettings(); 
            }
            set
            {
                DbHelper.UpdateSettings(value);
            }
        }
    }
}
