/*
 * Sends one blocking, form-encoded POST to a deploy or undeploy endpoint under the configured host
 * URI and turns every non-OK reply into an exception. DoRequest picks the endpoint from the mode,
 * optionally accepts any server certificate, sends selected option values as form fields through
 * ToFormData, and prints hints through Program.Info before throwing, so Main can print the whole
 * message chain.
 */
using System.Net;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace Deploy
{
    internal class Action
    {

        #region Methods
        internal static void DoRequest(Options opts)
        {
            string instanceUri = opts.HostUriBase;
            if (!instanceUri.EndsWith("/"))
                instanceUri = instanceUri + "/";

            Uri requestUri = new Uri(instanceUri);
            // Any mode other than undeploy, including deploy, goes to the deploy endpoint.
            switch (opts.Mode)
            {
                case Mode.undeploy:
                    requestUri = new Uri(requestUri, "info/undeployapp");
                    break;
                default:
                    requestUri = new Uri(requestUri, "info/deployapp");
                    break;
            }

            Program.Info("Doing request ...");
            using (HttpClientHandler httpClientHandler = new HttpClientHandler())
            {
                if (opts.TrustAllCert == true)
                {
                    // Returning true accepts the server certificate whatever chain or policy
                    // errors were found; this is set only when TrustAllCert is true.
                    httpClientHandler.ServerCertificateCustomValidationCallback = delegate (HttpRequestMessage httpRequestMessage, X509Certificate2 cert, X509Chain certChain, SslPolicyErrors policyErrors) { return true; };
                }
                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {
                    // The anonymous object's property names become the form field names exactly as
                    // written, so renaming one changes what the server receives.
                    HttpRequestMessage httpRequestMessage = new HttpRequestMessage()
                    {
                        RequestUri = requestUri,
                        Method = HttpMethod.Post,
                        Content = new
                        {
                            printerAddress = opts.PrinterAddress,
                            password = opts.Password,
                            useF2p = opts.UseF2p,
                            useSi = opts.UseSi,
                            useStatistic = opts.UseStatistic,
                            useTls = opts.UseTls,
                            cvid = opts.Cvid,
                            cpid = opts.Cpid
                        }.ToFormData()
                    };

                    using (httpRequestMessage)
                    {
                        // Result blocks until the reply arrives, and a failed send surfaces as an
                        // AggregateException, which Messages unwraps for printing.
                        using (var response = httpClient.SendAsync(httpRequestMessage).Result)
                        {
                            Program.Info("Request done (with response).");
                            var statusCode = response.StatusCode;
                            // The body is read before the status check so it can become the detail
                            // exception below.
                            var content = response.Content.ReadAsStringAsync().Result;
                            if (statusCode == HttpStatusCode.OK)
                            {
                                Program.Info("Was successful.");
                                return;
                            }
                            else
                            {
                                if (statusCode == HttpStatusCode.BadRequest)
                                {
                                    Program.Info("* Failed most likely because of printer device can not be reached or is not OXPd capable, etc.");
                                }
                                else if (statusCode == HttpStatusCode.Forbidden)
                                {
                                    Program.Info("* Failed most likely because of wrong printer device admin password.");
                                }

                                var isJsonFormat = false;

                                Exception detailEx = null;
                                // A missing Content-Type makes the comparison null, which counts
                                // as false, so the body is then treated as non-JSON.
                                if (response.Content.Headers.ContentType?.MediaType.IndexOf("application/json", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    isJsonFormat = true;
                                    // Wrapping the JSON body as the inner exception makes Main
                                    // print it after the outer message.
                                    detailEx = new Exception(content);
                                }

                                if (!isJsonFormat)
                                {
                                    Program.Info("* Failed most likely because OXPd server could not be reached, is not running or to old (less than V1.2.0.0), etc.");
                                }
                                // The response's string form includes its status and headers.
                                throw new Exception($"HTTP response status={response.StatusCode} : response={response}", detailEx);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
