/*
 * Pairs a commander name with a SystemController. The parameterless constructor creates an empty
 * controller with an empty Signals dictionary, while the other constructor stores the given
 * controller as is. ELWListEntry uses Commander as discoverer or submitter.
 */
using EDJPLib.JSON;
using EDJPLib;

namespace EliteDangerousJournalProcessor.JSON
{
    public class ELWSystem
    {
        ///
        /// PUBLIC PROPERTIES SERIALIZED TO JSON
        ///
        
            public string? Commander 
            { 
                get; set; 
            }
            public SystemController? System 
            { 
                get; set; 
            }

        /// CONSTRUCTOR(S)
        

            public ELWSystem() 
            {
                System = new SystemController();
                System.Signals = new Dictionary<int, JournalFSSBodySignals>();

            }

            public ELWSystem(string theCommander, SystemController theSystem) 
            {
                Commander = theCommander;
                System = theSystem;
            }

    }

}
