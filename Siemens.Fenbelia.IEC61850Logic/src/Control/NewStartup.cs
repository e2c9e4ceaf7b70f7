namespace Siemens.Fenbelia.IEC61850Logic.Control {
    #region using


    using Siemens.Fenbelia.IEC61850Logic.Commands;
    using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
    using Siemens.EVDAVIO.CommandHandling;

    #endregion // using

    #region class NewStartup

    /// <summary>
    /// Class responsible for the frame work to create a new IEC61850-Station
    /// for the IEC61850-Engineer. Contains all the neccessary steps from creating a
    /// new ProjectFile and ScdFile to configuring the station.
    /// </summary>
    public class NewStartup : StartupStrategy {
        #region properties

        /// <summary>
        /// Name/path of projectfile to be created
        /// </summary>
        public string ProjectFilePath {
            /// <summary>
            /// The ProjectFilePath property.
            /// </summary>
            get { return this.m_projectFilePath; }

            /// <summary>
            /// The ProjectFilePath property.
            /// </summary>
            set { this.m_projectFilePath = value; }
        }
        #endregion // properties

        #region attributes
        private string m_projectFilePath = null;
        #endregion // attributes

        #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NewStartup() {
        }
        #endregion // constructors

        #region methods
        /// <summary>
        /// Creates a new physical projectfile and a new physical scdfile,
        /// initializes a new IEC61850-Station with minimum needed configuration
        /// and notifies all subscribers that the layout of a new IEC61850-Station
        /// has to be built.
        /// </summary>
        /// <returns>
        /// True, if operation was successful, else false.
        /// </returns>
        public override bool Execute() {
            // create new projectfile
            ProjectFileManager.Instance.CreateProjectFile(this.m_projectFilePath);
            // create new scdfile
            SclFileManager.Instance.CreateScdFile();
            // initialize minimal configuration for a new IEC61850-Station
            InitiallyCreateStation cmd = new InitiallyCreateStation();
            // The result of Initialize is not checked; only the outcome of the execution decides
            // success.
            cmd.Initialize();
            // Runs through the command manager, so station creation is recorded with its other
            // commands.
            bool result = CommandManager.Instance.Execute(cmd);
            // notify subscribers
            if (result == true) {
                // Subscribers are told to build the station layout only when the minimal station
                // was created.
                SclFileManager.Instance.RaiseScdRootChanged();
            }
            return result;
        }

        #endregion // methods
    }

    #endregion // class NewStartup
}
