/*
 * Lets the user log in through OAuth, then downloads the visited-star cache from the companion
 * service into DATA/vsc.zip, polling until it is ready. A successful login stores a bearer token
 * and enables Download. Download resets the retry count and calls DoDownload, which saves the
 * body, shows an error, or arms a one-shot five-second timer. That timer's Elapsed handler calls
 * DoDownload again, and RestartTimer with the shared retryCnt caps the loop. A hidden, disabled
 * button fetches community goals into DATA/cg.json in the same way.
 */
namespace EliteDangerousJournalProcessor
{
    public partial class FormCAPI : Form
    {
        /// <summary>
        /// Static, so it is shared by all instances, yet each constructor replaces it. Load then
        /// hands the current client to OAuth.
        /// </summary>
        static HttpClient _httpClient;
        private System.Timers.Timer timer;
        int retryCnt;
        OAuth auth;
        string token;

        public FormCAPI()
        {
            InitializeComponent();

            _httpClient = new HttpClient();
            // With AutoReset false, each Start fires Elapsed once, five seconds later. Polling
            // therefore continues only when RestartTimer arms it again.
            timer = new System.Timers.Timer
            {
                AutoReset = false,
                Interval = 5000
            };

            timer.Elapsed += Timer_Elapsed;
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DoDownload();
        }

        private async void btnGetVSC_Click(object sender, EventArgs e)
        {
            try
            {
                btnGetVSC.Enabled = false;
                // Login stays disabled after success so a second token isn't requested; both catch
                // branches re-enable it so the user can try again.
                token = await auth.GetNewTokenAsync();
                UpdateTokenLabel();
                btnDo.Enabled = true;
            }
            catch (OperationCanceledException)
            {
                MessageBox.Show("Login cancelled.");
                btnGetVSC.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
                btnGetVSC.Enabled = true;
            }
        }

        private void FormCAPI_Load(object sender, EventArgs e)
        {
            // Created here rather than in the constructor, so a login click always finds it set
            // once the form has loaded.
            auth = new OAuth(_httpClient);
            UpdateTokenLabel();
        }

        void UpdateTokenLabel()
        {
            if (String.IsNullOrEmpty(token))
            {
                lblToken.Text = "Token: <unset>";
                return;
            }
            else
            {
                // Shows only a fragment, five characters starting at index 1 plus the last five,
                // so "abcdefghijkl" displays as "bcdef...hijkl".
                lblToken.Text = "Token: " + token.Substring(1, 5) + "..." + token.Substring(token.Length - 5);
            }
        }

        private async void btnDo_Click(object sender, EventArgs e)
        {
            btnDo.Enabled = false;

            // Resetting here gives each Download click a fresh allowance of retries.
            retryCnt = 0;

            DoDownload();
        }

        void RestartTimer()
        {
            // Counting before the check means calls 1 to 30 start the timer and call 31 stops.
            // Together with the first request, that allows at most 31 requests spaced five seconds
            // apart.
            retryCnt++;

            if (retryCnt > 30)
            {
                MessageBox.Show("Retry count exceeded!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            timer.Start();
        }

        async void DoDownload()
        {
            try
            {
                var request1 = new HttpRequestMessage(HttpMethod.Get, EDJPLib.ExternalHelperBase.ServiceUrl("https://companion.orerve.net/visitedstars"));

                // Uses the token stored by the login click; Download is enabled only after that
                // click has set it.
                request1.Headers.Add("Authorization", "Bearer " + token);

                using var res = await _httpClient.SendAsync(request1);

                int StatusCode = (int)res.StatusCode;

                // Status 102 means the server is still processing, so the request is repeated
                // after the timer fires.
                if (StatusCode == 102)  // try trhu again
                {
                    RestartTimer();
                    return;
                }
                else if (StatusCode == 200)
                {
                    byte[] response = res.Content.ReadAsByteArrayAsync().Result;

                    // A body of 64 bytes or fewer is treated as not yet ready and is retried
                    // rather than saved.
                    if (response.Length > 64)
                    {
                        // The path is relative to the current working directory, and WriteAllBytes
                        // overwrites any existing vsc.zip.
                        string filename = Path.Combine(Environment.CurrentDirectory, "DATA", "vsc.zip");
                        File.WriteAllBytes(filename, response);
                        MessageBox.Show("vsc.zip saved in DATA folder", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        RestartTimer();
                        return;
                    }
                }
                else
                    MessageBox.Show($"Unknown response code: {StatusCode}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Download comes back once no retry is pending: after a save, an error or the last retry.
                if (!timer.Enabled)
                    btnDo.Enabled = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Mirrors DoDownload for the communitygoals endpoint but reads the body as text and writes
        /// DATA/cg.json.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            try
            {
                var request1 = new HttpRequestMessage(HttpMethod.Get, EDJPLib.ExternalHelperBase.ServiceUrl("https://companion.orerve.net/communitygoals"));

                request1.Headers.Add("Authorization", "Bearer " + token);

                using var res = await _httpClient.SendAsync(request1);

                int StatusCode = (int)res.StatusCode;

                if (StatusCode == 102)  // try trhu again
                {
                    RestartTimer();
                    return;
                }
                else if (StatusCode == 200)
                {
                    String cg = await res.Content.ReadAsStringAsync();

                    if (cg.Length > 64)
                    {
                        string filename = Path.Combine(Environment.CurrentDirectory, "DATA", "cg.json");
                        File.WriteAllText(filename, cg);
                        MessageBox.Show("cg.json saved in DATA folder", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        RestartTimer();
                        return;
                    }
                }
                else
                    MessageBox.Show($"Unknown response code: {StatusCode}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
