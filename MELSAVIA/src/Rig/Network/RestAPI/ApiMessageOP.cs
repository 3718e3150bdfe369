/*
 * Posts a batch's results to the configured REST endpoint as an operation that is stepped by
 * repeated Run calls. Start builds a POST request for the adapter's Path. Each Run then advances a
 * small state machine held in holdEvent, isFinished and timeoutCounter. The first Run that finds
 * both the adapter and the data load fills in the JSON body from ApiDataLoad and fires
 * SendRequestAsync without awaiting it. Later Run calls report Busy until the background send
 * writes Done or Error into those shared fields. Start must come before the first Run, because Run
 * writes the body into the request that Start creates.
 */
using MELSAVIA.Rig.Network.RestAPI.facade;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELSAVIA.Rig.GenericDevices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace MELSAVIA.Rig.Network.RestAPI
{
    /// <summary>
    /// Operation that posts the batch results as JSON to the REST API
    /// </summary>
    public class ApiMessageOp : IOperation
    {
        /// <summary>
        /// Static, so every ApiMessageOp sends through the same client instance.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        private HttpRequestMessage httpRequest;

        private bool isFinished = false;
        /// <summary>
        /// Grows by 1000 per failed send and is never reset, not even by Start. After three
        /// failures (3 × 1000 = 3000), Run returns Abort on every later call unless a send has
        /// already succeeded.
        /// </summary>
        private int timeoutCounter = 0;

        private Event holdEvent = Event.Starting;
        private IRestAPIAdapter restApiAdapter = null;
        private ApiDataLoad apiDataLoad = null;

        public ApiMessageOp(IRestAPIAdapter restApiAdapter,  ApiDataLoad apiDataLoad)
        {
            this.restApiAdapter = restApiAdapter;
            this.apiDataLoad = apiDataLoad;
            
        }

        // Start the operation
        public void Start()
        {
            httpRequest = new HttpRequestMessage(HttpMethod.Post, restApiAdapter.Path); // Set the HTTP method (POST) and URL
            holdEvent = Event.Starting;
        }

        public Event Run()
        {
            // Checked first, so once a send has succeeded, Run returns Done on every later call,
            // even after a new Start.
            if (isFinished)
            {
                return Event.Done;
            }

            if (timeoutCounter >= 3000)
            {
                return Event.Abort;
            }

            // Any state other than Starting means the request has already been sent, has failed or
            // was stopped, so that state is reported as is and nothing is sent again.
            if (holdEvent != Event.Starting)
            {
                return holdEvent;
            }

            if (restApiAdapter != null && apiDataLoad != null)
            {
                var jsonRequestBody = apiDataLoad.getJsonRequestBody();
                httpRequest.Content = new StringContent(jsonRequestBody, Encoding.UTF8, "application/json");
               // Not awaited: Run returns Busy at once, and the task updates holdEvent and
               // isFinished later, when the response or the exception arrives.
               SendRequestAsync();
                holdEvent = Event.Busy;

                return holdEvent;
            }

            holdEvent = Event.Error;
            return holdEvent;
        }

        private async Task SendRequestAsync()
        {
            try
            {
                HttpResponseMessage response = await httpClient.SendAsync(httpRequest);     // Send the HTTP request

                // Check the status code of the response
                if (response.IsSuccessStatusCode)
                {
                    isFinished = true;
                    holdEvent = Event.Done;
                }
                else
                {
                    // Handle the error
                    timeoutCounter += 1000;
                    // On a non-success status, holdEvent is left as Busy; only the counter
                    // changes.
                    await Task.Delay(1000);
                }
            }
            catch (Exception ) 
            {
                // Handle the error
                timeoutCounter += 1000;
                await Task.Delay(1000);
                holdEvent = Event.Error;
            }
        }

        public void Stop()
        {
            holdEvent = Event.Done;
        }
    }
}
