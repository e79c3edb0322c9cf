/*
 * Turns an exception from a service call into a message box for the user. HandleException rethrows
 * the exception with ExceptionDispatchInfo, keeping its original stack trace, so that the catch
 * clauses below sort it by type. Connection failures get a connection or retry message. Any other
 * exception gets a generic error and is passed to FaultTracking.LogException.
 */
using System;
using System.Windows.Forms;
using Belnotro.Main.View.Common;
using System.ServiceModel;
using System.Runtime.ExceptionServices;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Licensing;

namespace Belnotro.Main.View.Common
{
    class ServiceExceptionHandler
    {
        public static void HandleException(Exception ex)
        {
            try
            {
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
            catch (EndpointNotFoundException)
            {
                // EndpointNotFoundException derives from CommunicationException, so this clause
                // must stay above the broader one; C# rejects a base-class catch placed before a
                // derived one.
                MessageBox.Show(
                    "We could not connect to belnotro.net.\n" +
                    "Please check your Internet connection and try again.",
                    "Communication Error");
                return;
            }
            catch (ServiceNotFoundException)
            {
                MessageBox.Show(
                    "We could not connect to belnotro.net.\n" +
                    "Please check your Internet connection and try again.",
                    "Communication Error");
                return;
            }
            catch (TimeoutException)
            {
                MessageBox.Show(
                    "We could not connect to belnotro.net.\n" +
                    "Please try again in a few minutes.",
                    "Communication Error");
                return;
            }
            catch (CommunicationException)
            {
                MessageBox.Show(
                    "We could not connect to belnotro.net.\n" +
                    "Please try again in a few minutes.",
                    "Communication Error");
                return;
            }
            catch (Exception exp)
            {
                MessageBox.Show(
                    "Unable to process request.",                    
                    "Application Error");
                // Only the fallback case is logged; the communication cases above only show a
                // message.
                FaultTracking.LogException(exp);
                return;
            }
        }
    }
}
