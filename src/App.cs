/*
 * Holds build constants: the program and updater version strings, the selected edition number, and
 * one label per edition.
 */
namespace Avatar
{
    public class App
    {
        public const string VERSION = "7.10";
        public const string UPDATER_VERSION = "7.10";



        public const int COMPILE = 2;//0试用版 1单机版 2网络版

        public const string COMPILE0 = "试用版";
        public const string COMPILE1 = "单机版";
        public const string COMPILE2 = "网络版";
        
    }


}
