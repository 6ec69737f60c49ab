/*
 * Declares the command-line settings that the CommandLine library fills from Option attributes
 * into one Options object. Only --host is required, mode falls back to deploy, boolean switches
 * stay false unless given, and the string options stay null when omitted.
 */
using CommandLine;

namespace Deploy
{
    internal class Options
    {
        [Option("host", Required = true, HelpText = "Base URI of the OXPd server.")]
        public string HostUriBase { get; set; }

        /// <summary>
        /// When --mode is omitted, the Default value deploy is used.
        /// </summary>
        [Option("mode", Default = Mode.deploy, HelpText = "deploy or undeploy.")]
        public Mode Mode { get; set; }

        [Option("trustallcert", HelpText = "Trust any server certificate.")]
        public bool TrustAllCert { get; set; }

        [Option("printer", HelpText = "Address of the printer device.")]
        public string PrinterAddress { get; set; }

        /// <summary>
        /// The password is held as plain text.
        /// </summary>
        [Option("password", HelpText = "Admin password of the printer device.")]
        public string Password { get; set; }

        [Option("f2p", HelpText = "Use F2p.")]
        public bool UseF2p { get; set; }

        [Option("si", HelpText = "Use Si.")]
        public bool UseSi { get; set; }

        [Option("statistic", HelpText = "Use statistic.")]
        public bool UseStatistic { get; set; }

        [Option("tls", HelpText = "Use TLS.")]
        public bool UseTls { get; set; }

        [Option("cvid", HelpText = "cvid value.")]
        public string Cvid { get; set; }

        [Option("cpid", HelpText = "cpid value.")]
        public string Cpid { get; set; }
    }
}
