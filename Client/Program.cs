using System;
using System.IO;
using System.Windows.Forms;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using LordaNix.PC_CCDP.tech.database;
using LordaNix.popup;

namespace Client
{
    public static class Program
    {
        /// <summary>
        /// The technician database file lives under Resource.TechnicianPath. The client test
        /// deletes it afterwards.
        /// </summary>
        public static string DatabaseFile => Path.Combine(Resource.TechnicianPath, "technician.db");

        /// <summary>
        /// Sets the client going: folders, settings, technician database, device listener and detection.
        /// </summary>
        public static void Start()
        {
            Resource.CreatePath();
            YCache.Cache.Initialize();
            SqLiteDatabase.TechnicianDatabase.Open(DatabaseFile);
            // The tables can be created only after Open.
            SqLiteDatabase.TechnicianDatabase.CreateMyTable();
            SqLiteDatabase.TechnicianDatabase.CreateTableKeyVal();
            YCacheFunction.Database.LoadSlience();
            // The listener is added before ChangeNetAndDetect so that it is already registered
            // when detection starts.
            DeviceManager.Manager.AddListener(new NotifyListener());
            DeviceManager.Manager.ChangeNetAndDetect();
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Start();
            Application.Run(new MainForm());
        }
    }
}
