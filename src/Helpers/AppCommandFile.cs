/*
 * Requests device actions such as reboot, update, backup, restore and resets by writing a one-byte
 * marker file whose extension names the action. Initialize must store the configuration before any
 * request is made. Each wrapper passes a fixed suffix to Create and returns its result: 1 on
 * success, 0 on failure.
 */
using System.Threading.Tasks;

namespace Valdelio.Helpers
{
    public static class AppCommandFile
    {
        public static Microsoft.Extensions.Configuration.IConfiguration _config;
        public static void Initialize(Microsoft.Extensions.Configuration.IConfiguration config)
        {
            _config = config;
        }
        public async static System.Threading.Tasks.Task<int> Create(string command)
        {
            // These reads are outside the try, so calling Create before Initialize throws to the
            // caller instead of returning 0.
            string appCommandDirectory = new(_config["DirectoryStrings:AppCommandDirectory"]);
            string appCommandFilename = new(_config["DirectoryStrings:AppCommandFileName"]);

            // The parts are joined as plain text, so the directory setting needs its own trailing
            // separator: "/tmp/" + "cmd" + "." + "REBOOT_REQ" gives "/tmp/cmd.REBOOT_REQ".
            string file = appCommandDirectory + appCommandFilename + "." + command;
            byte[] buffer = { 0x20 };

            try
            {
                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, "Create file command: " + file);
                // FileMode.Create overwrites an existing marker of the same name, so repeated
                // requests leave a single file.
                var fs = new System.IO.FileStream(file, System.IO.FileMode.Create);
                await fs.WriteAsync(buffer, 0, 1);
                await fs.DisposeAsync();
                return 1;
            }
            catch (System.Exception e)
            {
                // I/O errors are logged and reported as 0 rather than rethrown.
                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, "File Error: " + e.Message);
                return 0;
            }
        }
        public static async Task<int> Reboot()
        {
            int res = await Create("REBOOT_REQ");
            return res;
        }
        public static async Task<int> Update()
        {
            int res = await Create("UPDATE_REQ");
            return res;
        }
        public static async Task<int> CreateNewBackup()
        {
            int res = await Create("BACKUP_REQ");
            return res;
        }
        public static async Task<int> Restore()
        {
            int res = await Create("RESTORE_REQ");
            return res;
        }
        public static async Task<int> FactoryReset()
        {
            int res = await Create("FACTORY_RESET_REQ");
            return res;
        }
        public static async Task<int> SoftReset()
        {
            int res = await Create("SOFT_RESET_REQ");
            return res;
        }
        public static async Task<int> SwapReset()
        {
            int res = await Create("SWAP_RESET_REQ");
            return res;
        }

    }
}
