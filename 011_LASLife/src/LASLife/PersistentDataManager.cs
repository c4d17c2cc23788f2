/*
 * Keeps the application's persisted settings in two ParameterSafeManager stores, reached through
 * one static instance: a system store under the application data path and a user store under the
 * user data path. The constructor builds the system store and subscribes to the change-user-path
 * message. Init then builds the user store, registers the parameter safes on both stores and loads
 * them. Save and Exit write both stores back. When the user path changes, only the user store is
 * rebuilt against the new path and reloaded; the system store is kept as it is.
 */
using System;
using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using GUISubject;
using GUISubject.ParameterSafes;
using LASLife.Commands;
using LASLife.Viewer.Decorator;
using Quantification;

namespace LASLife
{
    public class PersistentDataManager
    {
        /// <summary>
        /// Created during type initialization, so the system store and the path-change subscription
        /// exist before any static method runs; the user store stays null until Init.
        /// </summary>
        private static PersistentDataManager m_Instance = new PersistentDataManager();

        private ParameterSafeManager    m_UserData = null;
        private ParameterSafeManager    m_SystemData = null;

        #region Construction & Destruction
        private PersistentDataManager()
        {
            m_SystemData = new ParameterSafeManager( "SystemData", 1 );
            m_SystemData.FileName = AppEnvironment.GetApplicationDataPath() + "\\SystemData.lcf";
            m_SystemData.DefaultFileName = AppEnvironment.GetApplicationDataPath() + "\\DefaultSystemData.lcf";

            PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler( UserPathChanged );
        }

        /// <summary>
        /// Event handler for change user path post messages.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void UserPathChanged( Object source, PostMessageArgs e )
        {
            // InitUser reads the user data path again and replaces m_UserData with a fresh store,
            // so the new path is used and the earlier store is dropped together with its
            // registrations.
            InitUser();
            try
            {
                // Load failures are swallowed, so an absent or unreadable file under the new path
                // does not escape the message handler.
                m_UserData.Load();
            }
            catch {}
        }

        private void    PrivateInit()
        {
            InitUser();
            InitAllUserOnOneSystem();
        }

        private void InitUser()
        {
            // A new store is created on every call, and the same singleton safes below are
            // registered on it again each time.
            m_UserData = new ParameterSafeManager( "UserData", 1 );
            m_UserData.FileName = AppEnvironment.GetUserDataPath() + "\\UserData.lcf";
            m_UserData.DefaultFileName = AppEnvironment.GetUserDataPath() + "\\DefaultUserData.lcf";

            // Register parameter safes.
            ParameterSafe ps = new ParameterSafe_Test( ParameterSafe.ESystem.eAllSystems, "Namensraum", "Gruppe" );
            m_UserData.RegisterParameterSafe( ps );
            ps = new ParameterSafe_Test( ParameterSafe.ESystem.eThisSystem, "Namensraum", "Gruppe_A" );
            m_UserData.RegisterParameterSafe( ps );

            m_UserData.RegisterParameterSafe( GUISubject.ParameterSafes.ParameterSafe_ImageProcessingCommands.Instance );
            m_UserData.RegisterParameterSafe( GUISubject.ParameterSafes.ParameterSafe_ConfigUserHelpCommands.Instance );
            m_UserData.RegisterParameterSafe( GUISubject.ParameterSafes.ParameterSafe_ConfigUserManualMicOptionsCommands.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_ConfigStageCommands.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_MRUFiles.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_ImageExport.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_QuantificationExport.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_QuantifyReport.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_DecoratorROIs.Instance );
            m_UserData.RegisterParameterSafe( ParameterSafe_UserSettings.Instance );
        }

        private void InitAllUserOnOneSystem()
        {
            // DEMONSTRATION!
            ParameterSafe ps = new ParameterSafe_Test( ParameterSafe.ESystem.eThisSystem, "Namensraum", "Gruppe" );
            m_SystemData.RegisterParameterSafe( ps );
            ps = new ParameterSafe_Test( ParameterSafe.ESystem.eThisSystem, "Namensraum", "Gruppe_A" );
            m_SystemData.RegisterParameterSafe( ps );
            ps = new ParameterSafe_Test( ParameterSafe.ESystem.eThisSystem, "Namensraum2", "Gruppe_B" );
            m_SystemData.RegisterParameterSafe( ps );
        }

        public static void Init()
        {
            // Safes are registered before loading, so the loaded values have registered safes to
            // go to.
            m_Instance.PrivateInit();
            m_Instance.LoadData();
            System.GC.Collect();
        }

        public static void Exit()
        {
            m_Instance.SaveData();
            System.GC.Collect();
        }

        public static void Save()
        {
            m_Instance.SaveData();
            System.GC.Collect();
        }
        #endregion

        /// <summary>
        /// Loads user- (and system) related data.
        /// </summary>
        /// <returns>
        /// True if everything was loaded successfully.
        /// </returns>
        private bool LoadData()
        {
            bool result = true;
            
            // Each store is loaded in its own try block, so a failing user store still lets the
            // system store load; either failure makes the result false.
            try { m_UserData.Load(); }
            catch { result = false; }
            
            try { m_SystemData.Load(); }
            catch ( Exception ) { result = false; }
            
            return result;
        }

        /// <summary>
        /// Saves the user- (and system) data on hard disk.
        /// </summary>
        /// <returns></returns>
        private bool SaveData()
        {
            bool result = true;
            
            // If Init has not run, m_UserData is still null and this call throws; the exception is
            // caught, the result becomes false and the system store is still saved.
            try { m_UserData.Save(); }
            catch ( Exception ) { result = false; }
            
            try { m_SystemData.Save(); }
            catch ( Exception ) { result = false; }
            
            return result;
        }
    }
}
