namespace Localization.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        public static string Aboutbox
        {
            get
            {
                return ResourceManager.GetString("Aboutbox", resourceCulture);
            }
        }

        public static string ButtonBegin
        {
            get
            {
                return ResourceManager.GetString("ButtonBegin", resourceCulture);
            }
        }

        public static string ButtonCancel
        {
            get
            {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }

        public static string ButtonCancel1
        {
            get
            {
                return ResourceManager.GetString("ButtonCancel1", resourceCulture);
            }
        }

        public static string ButtonCannotFindPin
        {
            get
            {
                return ResourceManager.GetString("ButtonCannotFindPin", resourceCulture);
            }
        }

        public static string ButtonChooseNetwork
        {
            get
            {
                return ResourceManager.GetString("ButtonChooseNetwork", resourceCulture);
            }
        }

        public static string ButtonClose
        {
            get
            {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }

        public static string ButtonConnect
        {
            get
            {
                return ResourceManager.GetString("ButtonConnect", resourceCulture);
            }
        }

        public static string ButtonConnectWithCable
        {
            get
            {
                return ResourceManager.GetString("ButtonConnectWithCable", resourceCulture);
            }
        }

        public static string ButtonContinue
        {
            get
            {
                return ResourceManager.GetString("ButtonContinue", resourceCulture);
            }
        }

        public static string ButtonDontSave
        {
            get
            {
                return ResourceManager.GetString("ButtonDontSave", resourceCulture);
            }
        }

        public static string ButtonNext
        {
            get
            {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }

        public static string ButtonNo
        {
            get
            {
                return ResourceManager.GetString("ButtonNo", resourceCulture);
            }
        }

        public static string ButtonNoButton
        {
            get
            {
                return ResourceManager.GetString("ButtonNoButton", resourceCulture);
            }
        }

        public static string ButtonOk
        {
            get
            {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }

        public static string ButtonSave
        {
            get
            {
                return ResourceManager.GetString("ButtonSave", resourceCulture);
            }
        }

        public static string ButtonStartNetworkDiagnostics
        {
            get
            {
                return ResourceManager.GetString("ButtonStartNetworkDiagnostics", resourceCulture);
            }
        }

        public static string ButtonStartOver
        {
            get
            {
                return ResourceManager.GetString("ButtonStartOver", resourceCulture);
            }
        }

        public static string ButtonYes
        {
            get
            {
                return ResourceManager.GetString("ButtonYes", resourceCulture);
            }
        }

        public static string Congratulations
        {
            get
            {
                return ResourceManager.GetString("Congratulations", resourceCulture);
            }
        }

        public static string ErrorMsg1
        {
            get
            {
                return ResourceManager.GetString("ErrorMsg1", resourceCulture);
            }
        }

        public static string ExportProfileNoProfileFoundErrorMsg
        {
            get
            {
                return ResourceManager.GetString("ExportProfileNoProfileFoundErrorMsg", resourceCulture);
            }
        }

        public static string IncorrectWPSPin
        {
            get
            {
                return ResourceManager.GetString("IncorrectWPSPin", resourceCulture);
            }
        }

        public static string InvalidWPSPin
        {
            get
            {
                return ResourceManager.GetString("InvalidWPSPin", resourceCulture);
            }
        }

        public static string MainMenuBtn1Description
        {
            get
            {
                return ResourceManager.GetString("MainMenuBtn1Description", resourceCulture);
            }
        }

        public static string MainMenuBtn1Label
        {
            get
            {
                return ResourceManager.GetString("MainMenuBtn1Label", resourceCulture);
            }
        }

        public static string MainMenuBtn2Description
        {
            get
            {
                return ResourceManager.GetString("MainMenuBtn2Description", resourceCulture);
            }
        }

        public static string MainMenuBtn2Label
        {
            get
            {
                return ResourceManager.GetString("MainMenuBtn2Label", resourceCulture);
            }
        }

        public static string MainMenuBtn3Description
        {
            get
            {
                return ResourceManager.GetString("MainMenuBtn3Description", resourceCulture);
            }
        }

        public static string MainMenuBtn3Label
        {
            get
            {
                return ResourceManager.GetString("MainMenuBtn3Label", resourceCulture);
            }
        }

        public static string MainMenuSubTitle
        {
            get
            {
                return ResourceManager.GetString("MainMenuSubTitle", resourceCulture);
            }
        }

        public static string MainMenuTitle
        {
            get
            {
                return ResourceManager.GetString("MainMenuTitle", resourceCulture);
            }
        }

        public static string OpenWebBrowser
        {
            get
            {
                return ResourceManager.GetString("OpenWebBrowser", resourceCulture);
            }
        }

        public static string P1001Button1Subtitle
        {
            get
            {
                return ResourceManager.GetString("P1001Button1Subtitle", resourceCulture);
            }
        }

        public static string P1001Button1Title
        {
            get
            {
                return ResourceManager.GetString("P1001Button1Title", resourceCulture);
            }
        }

        public static string P100Subtitle
        {
            get
            {
                return ResourceManager.GetString("P100Subtitle", resourceCulture);
            }
        }

        public static string P10SwitchLocation
        {
            get
            {
                return ResourceManager.GetString("P10SwitchLocation", resourceCulture);
            }
        }

        public static string P10TurnOnSwitch
        {
            get
            {
                return ResourceManager.GetString("P10TurnOnSwitch", resourceCulture);
            }
        }

        public static string P11Cable
        {
            get
            {
                return ResourceManager.GetString("P11Cable", resourceCulture);
            }
        }

        public static string P11Connect
        {
            get
            {
                return ResourceManager.GetString("P11Connect", resourceCulture);
            }
        }

        public static string P11ErrorNoInt
        {
            get
            {
                return ResourceManager.GetString("P11ErrorNoInt", resourceCulture);
            }
        }

        public static string P12Connecting
        {
            get
            {
                return ResourceManager.GetString("P12Connecting", resourceCulture);
            }
        }

        public static string P12Waiting
        {
            get
            {
                return ResourceManager.GetString("P12Waiting", resourceCulture);
            }
        }

        public static string P21NoNetworkListFound
        {
            get
            {
                return ResourceManager.GetString("P21NoNetworkListFound", resourceCulture);
            }
        }

        public static string P21Subheader1
        {
            get
            {
                return ResourceManager.GetString("P21Subheader1", resourceCulture);
            }
        }

        public static string P21Subheader2
        {
            get
            {
                return ResourceManager.GetString("P21Subheader2", resourceCulture);
            }
        }

        public static string P22ChooseANetwork
        {
            get
            {
                return ResourceManager.GetString("P22ChooseANetwork", resourceCulture);
            }
        }

        public static string P23Subtitle
        {
            get
            {
                return ResourceManager.GetString("P23Subtitle", resourceCulture);
            }
        }

        public static string P23Title
        {
            get
            {
                return ResourceManager.GetString("P23Title", resourceCulture);
            }
        }

        public static string P24Help
        {
            get
            {
                return ResourceManager.GetString("P24Help", resourceCulture);
            }
        }

        public static string P24Waiting
        {
            get
            {
                return ResourceManager.GetString("P24Waiting", resourceCulture);
            }
        }

        public static string P24WPSPin
        {
            get
            {
                return ResourceManager.GetString("P24WPSPin", resourceCulture);
            }
        }

        public static string P25CableToRouter
        {
            get
            {
                return ResourceManager.GetString("P25CableToRouter", resourceCulture);
            }
        }

        public static string P34Button1Subtitle
        {
            get
            {
                return ResourceManager.GetString("P34Button1Subtitle", resourceCulture);
            }
        }

        public static string P34Subtitle
        {
            get
            {
                return ResourceManager.GetString("P34Subtitle", resourceCulture);
            }
        }

        public static string P34Title
        {
            get
            {
                return ResourceManager.GetString("P34Title", resourceCulture);
            }
        }

        public static string P35HideCharacters
        {
            get
            {
                return ResourceManager.GetString("P35HideCharacters", resourceCulture);
            }
        }

        public static string P35SubTitle
        {
            get
            {
                return ResourceManager.GetString("P35SubTitle", resourceCulture);
            }
        }

        public static string P35Title
        {
            get
            {
                return ResourceManager.GetString("P35Title", resourceCulture);
            }
        }

        public static string P36OpenBrowser
        {
            get
            {
                return ResourceManager.GetString("P36OpenBrowser", resourceCulture);
            }
        }

        public static string P36Title
        {
            get
            {
                return ResourceManager.GetString("P36Title", resourceCulture);
            }
        }

        public static string P36Troubleshoot
        {
            get
            {
                return ResourceManager.GetString("P36Troubleshoot", resourceCulture);
            }
        }

        public static string P4NetworkToExport
        {
            get
            {
                return ResourceManager.GetString("P4NetworkToExport", resourceCulture);
            }
        }

        public static string P51Cable
        {
            get
            {
                return ResourceManager.GetString("P51Cable", resourceCulture);
            }
        }

        public static string P52Manufacturer
        {
            get
            {
                return ResourceManager.GetString("P52Manufacturer", resourceCulture);
            }
        }

        public static string P52Model
        {
            get
            {
                return ResourceManager.GetString("P52Model", resourceCulture);
            }
        }

        public static string P52RouterSelection
        {
            get
            {
                return ResourceManager.GetString("P52RouterSelection", resourceCulture);
            }
        }

        public static string P52RSDescription
        {
            get
            {
                return ResourceManager.GetString("P52RSDescription", resourceCulture);
            }
        }

        public static string P53AccessRouterHeader
        {
            get
            {
                return ResourceManager.GetString("P53AccessRouterHeader", resourceCulture);
            }
        }

        public static string P53AccessRouterSubheader
        {
            get
            {
                return ResourceManager.GetString("P53AccessRouterSubheader", resourceCulture);
            }
        }

        public static string P53RouterIP
        {
            get
            {
                return ResourceManager.GetString("P53RouterIP", resourceCulture);
            }
        }

        public static string P53RouterPassword
        {
            get
            {
                return ResourceManager.GetString("P53RouterPassword", resourceCulture);
            }
        }

        public static string P53RouterUsername
        {
            get
            {
                return ResourceManager.GetString("P53RouterUsername", resourceCulture);
            }
        }

        public static string P54Searching
        {
            get
            {
                return ResourceManager.GetString("P54Searching", resourceCulture);
            }
        }

        public static string P54SearchingTitle
        {
            get
            {
                return ResourceManager.GetString("P54SearchingTitle", resourceCulture);
            }
        }

        public static string P55AccessingRouter
        {
            get
            {
                return ResourceManager.GetString("P55AccessingRouter", resourceCulture);
            }
        }

        public static string P55GainingAccess
        {
            get
            {
                return ResourceManager.GetString("P55GainingAccess", resourceCulture);
            }
        }

        public static string P55StatusCheckingDefaultPwd
        {
            get
            {
                return ResourceManager.GetString("P55StatusCheckingDefaultPwd", resourceCulture);
            }
        }

        public static string P55StatusCheckingInternetConnection
        {
            get
            {
                return ResourceManager.GetString("P55StatusCheckingInternetConnection", resourceCulture);
            }
        }

        public static string P55StatusConfiguringCompleted
        {
            get
            {
                return ResourceManager.GetString("P55StatusConfiguringCompleted", resourceCulture);
            }
        }

        public static string P55StatusConnectingRouter
        {
            get
            {
                return ResourceManager.GetString("P55StatusConnectingRouter", resourceCulture);
            }
        }

        public static string P55StatusWaitConnection
        {
            get
            {
                return ResourceManager.GetString("P55StatusWaitConnection", resourceCulture);
            }
        }

        public static string P71SubTitle
        {
            get
            {
                return ResourceManager.GetString("P71SubTitle", resourceCulture);
            }
        }

        public static string P71SubTitleBackup
        {
            get
            {
                return ResourceManager.GetString("P71SubTitleBackup", resourceCulture);
            }
        }

        public static string P71Title
        {
            get
            {
                return ResourceManager.GetString("P71Title", resourceCulture);
            }
        }

        public static string P71Warning
        {
            get
            {
                return ResourceManager.GetString("P71Warning", resourceCulture);
            }
        }

        public static string P7IntroOOBETitle
        {
            get
            {
                return ResourceManager.GetString("P7IntroOOBETitle", resourceCulture);
            }
        }

        public static string P7SubTitle
        {
            get
            {
                return ResourceManager.GetString("P7SubTitle", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Localization.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        public static string StartBrowsingWeb
        {
            get
            {
                return ResourceManager.GetString("StartBrowsingWeb", resourceCulture);
            }
        }

        public static string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        public static string Unplug
        {
            get
            {
                return ResourceManager.GetString("Unplug", resourceCulture);
            }
        }

        public static string WarningUnsecured
        {
            get
            {
                return ResourceManager.GetString("WarningUnsecured", resourceCulture);
            }
        }

        public static string wlanExportProfileWirelessNetworkProperties
        {
            get
            {
                return ResourceManager.GetString("wlanExportProfileWirelessNetworkProperties", resourceCulture);
            }
        }

        public static string wlanExportProfileWirelessNetworkPropertiesConnection
        {
            get
            {
                return ResourceManager.GetString("wlanExportProfileWirelessNetworkPropertiesConnection", resourceCulture);
            }
        }
    }
}
