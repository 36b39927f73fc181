/*
 * Keeps five recovery settings, with defaults from DefaultRecoveryConfig, and stores them as XML
 * at HAEnvironment.RECOVERY_CONFIGURATION_PATH. RecoveryConfigurations is the serialized value
 * type, and RecoveryConfigurationHandler extends it as a lazily created shared instance. Building
 * the handler first runs the base constructor's defaults, then Load(false) copies the file's
 * values in. Any value that is out of range or empty is then reset to its default, and the file is
 * rewritten only if something changed. Load and Update return ERROR_0000 on success, ERROR_0026 on
 * an exception, ERROR_0027 when deserialization yields null, and ERROR_0028 when requested
 * validation fails.
 */
using System;
using System.Net.NetworkInformation;
using System.Timers;
using log4net;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using HAUtility.DataDefinition;

namespace HAUtility.Configuration
{
    /// <summary>
    /// XmlSerializer reads and writes the five public properties and calls the parameterless
    /// constructor before filling them, so an XML file that lacks an element leaves that property
    /// at its DefaultRecoveryConfig value.
    /// </summary>
    public class RecoveryConfigurations : ICloneable
    {
        /// <summary>
        /// Scanning Interval;
        /// </summary>
        public int SCHEDULER_CYCLE { get; set; }

        /// <summary>
        /// Minimum Hard Space for Recovery
        /// </summary>
        public Int64 MIN_HARD_SPACE { get; set; }

        /// <summary>
        /// Extension of recovery file include Dot(.).
        /// </summary>
        public string RECFILE_EXTENSION { get; set; }

        /// <summary>
        /// Main folder name of recovery path.
        /// </summary>
        public string RECVERY_FOLDER_NAME { get; set; }

        /// <summary>
        /// Recipe ID or else.
        /// </summary>
        public string RECID { get; set; }

        /// <summary>
        /// Creator
        /// </summary>
        public RecoveryConfigurations()
        {
            // This also runs at the start of constructing RecoveryConfigurationHandler, so the
            // handler holds defaults before it reads the file.
            SetDefaultConfigData();
        }

        /// <summary>
        /// Creator
        /// </summary>
        /// <param name="configData"></param>
        public RecoveryConfigurations(RecoveryConfigurations configData)
        {
            // With null, the object keeps type defaults (0 and null strings), not
            // DefaultRecoveryConfig values, because this constructor does not call
            // SetDefaultConfigData.
            if (configData == null)
                return;
            this.SCHEDULER_CYCLE = configData.SCHEDULER_CYCLE;
            this.MIN_HARD_SPACE = configData.MIN_HARD_SPACE;
            this.RECFILE_EXTENSION = configData.RECFILE_EXTENSION;
            this.RECVERY_FOLDER_NAME = configData.RECVERY_FOLDER_NAME;
            this.RECID = configData.RECID;
        }

        /// <summary>
        /// Method for set recovery configurations
        /// </summary>
        /// <param name="configData"></param>
        public void SetConfigData(RecoveryConfigurations configData)
        {
            // A null argument leaves every current value in place.
            if (configData == null)
                return;

            this.SCHEDULER_CYCLE = configData.SCHEDULER_CYCLE;
            this.MIN_HARD_SPACE = configData.MIN_HARD_SPACE;
            this.RECFILE_EXTENSION = configData.RECFILE_EXTENSION;
            this.RECVERY_FOLDER_NAME = configData.RECVERY_FOLDER_NAME;
            this.RECID = configData.RECID;
        }

        /// <summary>
        /// Method for set default configurations
        /// </summary>
        public void SetDefaultConfigData()
        {
            this.SCHEDULER_CYCLE = DefaultRecoveryConfig.SCHEDULER_CYCLE;
            this.MIN_HARD_SPACE = DefaultRecoveryConfig.MIN_HARD_SPACE;
            this.RECFILE_EXTENSION = DefaultRecoveryConfig.RECFILE_EXTENSION;
            this.RECVERY_FOLDER_NAME = DefaultRecoveryConfig.RECVERY_FOLDER_NAME;
            this.RECID =  DefaultRecoveryConfig.RECID;
        }

        /// <summary>
        /// Method for clone this class
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The result is always a plain RecoveryConfigurations, even when called on the
            // handler. Update relies on this so that the serializer built for the base type gets
            // exactly that type. The parameterless constructor sets defaults first, and the
            // initializer then overwrites all five values.
            return new RecoveryConfigurations()
            {
                SCHEDULER_CYCLE = this.SCHEDULER_CYCLE,
                MIN_HARD_SPACE = this.MIN_HARD_SPACE,
                RECFILE_EXTENSION = this.RECFILE_EXTENSION,
                RECVERY_FOLDER_NAME = this.RECVERY_FOLDER_NAME,
                RECID = this.RECID
            };
        }
    }

    public class RecoveryConfigurationHandler : RecoveryConfigurations
    {
        #region ::::::::::::::::::::::::::::::::::: Member fields :::::::::::::::::::::::::::::::::::::::
        private readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created by the first GetInstance call; every later caller gets and changes this same
        /// object.
        /// </summary>
        private static RecoveryConfigurationHandler _RecoveryConfigurationHandler = null;
        #endregion

        #region ::::::::::::::::::::::::::::: Constructor & Destructor :::::::::::::::::::::::::::::::::::
        /// <summary>
        /// Constructor
        /// </summary>
        private RecoveryConfigurationHandler()
        {
            // If anything inside Load fails, the base-constructor defaults stay in place, and
            // those are the values the repair step then checks.
            DataRestoreFromIncorrectData();
        }
        #endregion

        #region :::::::::::::::::::::::::::::::: Static methods ::::::::::::::::::::::::::::::::::::::::

        /// <summary>
        /// Static method for handling singleton instance.
        /// </summary>
        /// <returns>RecoveryConfigurationHandler instance</returns>
        public static RecoveryConfigurationHandler GetInstance()
        {
            // The first call pays for reading the file and possibly rewriting it; later calls only
            // return the stored instance.
            if (_RecoveryConfigurationHandler == null)
                _RecoveryConfigurationHandler = new RecoveryConfigurationHandler();

            return _RecoveryConfigurationHandler;
        }

        #endregion

        #region :::::::::::::::::::::::::::::::: Private methods ::::::::::::::::::::::::::::::::::::::::
        /// <summary>
        /// method for restoring incorrect data in the configurations
        /// </summary>
        private void DataRestoreFromIncorrectData()
        {
            // Load(false) below copies file values without rejecting them, and its error code is
            // ignored. The checks that follow repair whatever it left and set this flag when
            // anything changed.
            bool flagToUpdate = false;

            // Load configurations
            Load(false);

            // The cycle range is inclusive at both ends: a value equal to SCHDULER_MIN_CYCLE or
            // SCHDULER_MAX_CYCLE is kept, and one below or above it is replaced.
            if (DefaultRecoveryConfig.SCHDULER_MIN_CYCLE > this.SCHEDULER_CYCLE ||
                this.SCHEDULER_CYCLE > DefaultRecoveryConfig.SCHDULER_MAX_CYCLE)
            {
                // Set default data for SCHEDULER_CYCLE when the value is out of range.
                this.SCHEDULER_CYCLE = DefaultRecoveryConfig.SCHEDULER_CYCLE;
                flagToUpdate = true;
            }

            // Unlike the cycle, the lower bound here is exclusive: a MIN_HARD_SPACE equal to
            // MIN_SPACE_MIN is replaced, while one equal to MIN_SPACE_MAX is kept.
            if (DefaultRecoveryConfig.MIN_SPACE_MIN >= this.MIN_HARD_SPACE ||
                this.MIN_HARD_SPACE > DefaultRecoveryConfig.MIN_SPACE_MAX)
            {
                // Set default data for MIN_SPACE when the value is out of range.
                this.MIN_HARD_SPACE = DefaultRecoveryConfig.MIN_HARD_SPACE;
                flagToUpdate = true;
            }

            // Only null or empty strings count as missing here; a value of only whitespace is
            // kept.
            if (string.IsNullOrEmpty(this.RECFILE_EXTENSION))
            {
                // Set default data for RECFILE_EXTENSION when the value is empty.
                this.RECFILE_EXTENSION = DefaultRecoveryConfig.RECFILE_EXTENSION;
                flagToUpdate = true;
            }

            if (string.IsNullOrEmpty(this.RECVERY_FOLDER_NAME))
            {
                // Set default data for RECVERY_FOLDER_NAME when the value is empty.
                this.RECVERY_FOLDER_NAME = DefaultRecoveryConfig.RECVERY_FOLDER_NAME;
                flagToUpdate = true;
            }

            if (string.IsNullOrEmpty(this.RECID))
            {
                // Set default data for RECID when the value is empty.
                this.RECID = DefaultRecoveryConfig.RECID;
                flagToUpdate = true;
            }


            // The file is rewritten only when a value was replaced. Update(false) skips Validate
            // and writes the corrected values as they stand.
            if (flagToUpdate)
                Update(false);
        }


        #endregion

        #region :::::::::::::::::::::::::::::::: Public methods ::::::::::::::::::::::::::::::::::::::::
        /// <summary>
        /// Method for update configurations
        /// </summary>
        /// <param name="validation">Validate the data before saving</param>
        public ERROR_CODE Update(bool validation)
        {
            ERROR_CODE errCode = ERROR_CODE.ERROR_0000;
            FileStream fs = null;
            RecoveryConfigurations tempConfigData = null;
            XmlSerializer xs = null;

            try
            {
                // A failed validation returns before the delete, so the file on disk is left
                // untouched.
                if (validation == true && (this.Validate() == false))
                {
                    errCode = ERROR_CODE.ERROR_0028;
                    return errCode;
                }

                // The file is removed first because FileMode.OpenOrCreate does not truncate, so a
                // shorter XML document written over the old file would leave its trailing bytes
                // behind. Deleting a missing file does not throw. If a later step fails, the file
                // can be left absent or only partly written.
                System.IO.File.Delete(HAEnvironment.RECOVERY_CONFIGURATION_PATH);

                using (fs = new FileStream(HAEnvironment.RECOVERY_CONFIGURATION_PATH,
                                                            FileMode.OpenOrCreate,
                                                            FileAccess.ReadWrite,
                                                            FileShare.ReadWrite))
                {
                    // A base-type clone is serialized, not this handler object, to match the
                    // XmlSerializer built for RecoveryConfigurations.
                    tempConfigData = (RecoveryConfigurations)this.Clone();
                    xs = new XmlSerializer(typeof(RecoveryConfigurations));
                    xs.Serialize(fs, tempConfigData);
                }
            }
            catch (Exception ex)
            {
                LOG.Error(string.Format("[RecoveryConfigurationHandler] UpdateConfiguration : Exception - {0}", ex.Message));
                // Any exception, including one from the delete or the write, gives ERROR_0026; the
                // in-memory values are not changed.
                errCode = ERROR_CODE.ERROR_0026;

            }
            finally
            {
                // Close file
                if (fs != null)
                    fs.Dispose();

                // Object Clear
                if (tempConfigData != null)
                    tempConfigData = null;

                // Object Clear
                if (xs != null)
                    xs = null;
            }

            return errCode;
        }


        /// <summary>
        /// Method for load configurations
        /// </summary>
        /// <returns>Error code</returns>
        public ERROR_CODE Load(bool validation)
        {
            RecoveryConfigurations tempConfigData = null;
            FileStream fs = null;
            XmlSerializer xs = null;

            ERROR_CODE errCode = ERROR_CODE.ERROR_0000;

            try
            {
                xs = new XmlSerializer(typeof(RecoveryConfigurations));
                // OpenOrCreate makes an empty file when none exists, and deserializing an empty
                // stream throws. A missing file therefore ends in the catch with ERROR_0026, not
                // ERROR_0027, and leaves an empty file on disk.
                fs = new FileStream(HAEnvironment.RECOVERY_CONFIGURATION_PATH,
                                                 FileMode.OpenOrCreate,
                                                 FileAccess.ReadWrite,
                                                 FileShare.ReadWrite);

                tempConfigData = (RecoveryConfigurations)xs.Deserialize(fs);

                if (tempConfigData != null)
                {
                    // Values are copied before validation, so even when ERROR_0028 is returned the
                    // invalid values are already in this object.
                    this.SetConfigData(tempConfigData);
                    // Validate always runs, but its result changes the error code only when
                    // validation is true.
                    bool isValid = this.Validate();
                    if ( validation == true  && isValid == false)
                    {
                        LOG.Debug(string.Format("[RecoveryConfigurationHandler] LoadConfiguration : Not Ok.. - {0}", isValid));
                        // Incorrect config
                        errCode = ERROR_CODE.ERROR_0028;
                    }
                }
                else
                {
                    // set default
                    this.SetDefaultConfigData();
                    // A null result resets all five values to their defaults instead of keeping
                    // the current ones.
                    LOG.Error("[RecoveryConfigurationHandler] LoadConfiguration : configurations file is null, set default");

                    // Configurations file not found
                    errCode = ERROR_CODE.ERROR_0027;
                }
            }
            catch (Exception ex)
            {
                LOG.Error(string.Format("[RecoveryConfigurationHandler] LoadConfiguration : Exception - {0}", ex.Message));
                // On an exception the current values stay as they were; during construction these
                // are the defaults.
                errCode = ERROR_CODE.ERROR_0026;
            }
            finally
            {
                // Close file
                if (fs != null)
                    fs.Dispose();

                // Object Clear
                if (tempConfigData != null)
                    tempConfigData = null;

                // Object Clear
                if (xs != null)
                    xs = null;

                // force clear garbage collection
                GC.Collect();
            }

            return errCode;
        }


        /// <summary>
        /// Applies the same bounds as DataRestoreFromIncorrectData but only reports the result,
        /// returning false at the first failing check. The cycle bounds are inclusive, the lower
        /// bound of MIN_HARD_SPACE is exclusive, and the three strings must be non-null and
        /// non-empty.
        /// </summary>
        private bool Validate()
        {
            // Validation 
            if (DefaultRecoveryConfig.SCHDULER_MIN_CYCLE > this.SCHEDULER_CYCLE ||
                DefaultRecoveryConfig.SCHDULER_MAX_CYCLE < this.SCHEDULER_CYCLE)
                return false;

            if (DefaultRecoveryConfig.MIN_SPACE_MIN >= this.MIN_HARD_SPACE ||
                DefaultRecoveryConfig.MIN_SPACE_MAX < this.MIN_HARD_SPACE)
                return false;

            if (string.IsNullOrEmpty(this.RECFILE_EXTENSION))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.RECVERY_FOLDER_NAME))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.RECID))
            {
                return false;
            }

            return true;
        }


        #endregion

    }

}
