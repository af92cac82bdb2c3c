/*
 * Wraps two authorized REST GET calls for activity-log data: a filtered, paged activity query and
 * a list of action names. Each method builds a RestSharp request carrying the stored authorization
 * token, runs it on a client from getClient(host), and deserializes the JSON body only on HTTP
 * 200. For any other status, it maps the server's reported exception name to a typed exception or
 * throws UnknownException. Other failures are wrapped in WebserviceException.
 * setAuthorizationToken should run before either query, because the header takes whatever token is
 * stored when the request is built.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.util;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.impl {
    /// <summary>
    /// Inherits getClient from ClientImpl, which both queries use to get a RestClient for the
    /// stored host.
    /// </summary>
    public class ActivityImpl : ClientImpl {
        /// <summary>
        /// Requests are built from this host, which only the constructor sets.
        /// </summary>
        private string host = null;
        private MediaType mediaType = null;
        /// <summary>
        /// Sent as the Authorization header on every request; it stays null until
        /// setAuthorizationToken is called.
        /// </summary>
        private String authorizationToken = null;

        public ActivityImpl(string host) {
            this.host = host;
            mediaType = new MediaType();
        }

        /// <summary>
        /// Affects only requests built after this call, because each method reads the field while
        /// building its request.
        /// </summary>
        public void setAuthorizationToken(string authorizationToken) {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// Sends all filters as GET parameters, returns the deserialized page on 200, and throws on
        /// every other status.
        /// </summary>
        public ActivityList findActivityLog(Int32 page, Int32 length, DateTime beginDate, DateTime endDate, String user, String action, String item) {
            try {
                IRestRequest request = new RestRequest(UriHelper.ACTIVITY_GET_FILTER, Method.GET);
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);
                // Numbers go out as decimal strings, so page 2 with length 50 sends page=2 and
                // length=50.
                request.AddParameter("page", page.ToString());
                request.AddParameter("length", length.ToString());
                // Both date bounds are formatted with ISO8601.formatBasic before sending.
                request.AddParameter("beginDate", ISO8601.formatBasic(beginDate));
                request.AddParameter("endDate", ISO8601.formatBasic(endDate));
                request.AddParameter("user", user);
                request.AddParameter("action", action);
                request.AddParameter("item", item);

                RestClient client = getClient(host);
                IRestResponse response = client.Execute(request);
                // This empty default is returned only if deserialization leaves it in place,
                // because every non-200 branch below throws.
                ActivityList activityList = new ActivityList();

                if (response.StatusCode == System.Net.HttpStatusCode.OK) {
                    // The converter reads timestamps that the server sends as microsecond epoch
                    // values.
                    activityList = JsonConvert.DeserializeObject<ActivityList>(response.Content,  new MicrosecondEpochConverter ()); // -> Microsecond format
                } else {
                    // Parses the server's error body so its exception name, message and stack
                    // trace can be used below.
                    RestException restException = BeanHelper.getRestException(response);
                    // Only 500 and 400 are mapped by exception name; any other status, such as 401
                    // or 404, goes straight to UnknownException with its code.
                    if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.BadRequest) {
                        // If the server gave no exception name, the fallback message carries the
                        // HTTP status and the parsed error object instead.
                        if (restException.simpleName != string.Empty) {
                            string msg = "ActivityImpl (findActivityLog):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;

                            // Matches the server-side class name exactly; an unmatched name still
                            // throws UnknownException, but with the server's own message.
                            switch (restException.simpleName) {
                                case "PathNotFoundException":
                                    throw new PathNotFoundException(msg);
                                case "RepositoryException":
                                    throw new RepositoryException(msg);
                                case "DatabaseException":
                                    throw new DatabaseException(msg);
                                case "AccessDeniedException":
                                    throw new AccessDeniedException(msg);
                                default:
                                    throw new UnknownException(msg);
                            }
                        } else {
                            throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                        }
                    } else // UnknownException
                    {
                        throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                }

                return activityList;
            } catch (WebserviceException) {
                throw;
            } catch (Exception ie) {
                // The wrapped message keeps the method name, the original message and the full
                // exception text with its stack.
                String msg = "ActivityImpl (findActivityLog)\n" + ie.Message + "\n\n" + ie.ToString();
                throw new WebserviceException(msg);
            }
        }

        /// <summary>
        /// Takes no filters; it sends only the authorization header and uses the same
        /// status-to-exception mapping as findActivityLog.
        /// </summary>
        public List<String> getActivityActions() {
            try {
                IRestRequest request = new RestRequest(UriHelper.ACTIVITY_GET_ACTIONS, Method.GET);
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);

                RestClient client = getClient(host);
                IRestResponse response = client.Execute(request);
                List<String> actions = new List<String>();

                if (response.StatusCode == System.Net.HttpStatusCode.OK) {
                    // Expects the 200 body to be a JSON array of strings.
                    actions = JsonConvert.DeserializeObject<List<String>>(response.Content, new MicrosecondEpochConverter()); // -> Microsecond format
                } else {
                    RestException restException = BeanHelper.getRestException(response);
                    // Same rule as in findActivityLog: only 500 and 400 are mapped by name, and
                    // every other non-200 status becomes UnknownException.
                    if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError || response.StatusCode == System.Net.HttpStatusCode.BadRequest) {
                        if (restException.simpleName != string.Empty) {
                            string msg = "ActivityImpl (getActivityActions):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;

                            switch (restException.simpleName) {
                                case "PathNotFoundException":
                                    throw new PathNotFoundException(msg);
                                case "RepositoryException":
                                    throw new RepositoryException(msg);
                                case "DatabaseException":
                                    throw new DatabaseException(msg);
                                case "AccessDeniedException":
                                    throw new AccessDeniedException(msg);
                                default:
                                    throw new UnknownException(msg);
                            }
                        } else {
                            throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                        }
                    } else // UnknownException
                    {
                        throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                }

                return actions;
            } catch (WebserviceException) {
                throw;
            } catch (Exception ie) {
                // Any non-web-service failure, such as a deserialization error, is rethrown as
                // WebserviceException labeled with this method's name.
                String msg = "ActivityImpl (getActivityActions)\n" + ie.Message + "\n\n" + ie.ToString();
                throw new WebserviceException(msg);
            }
        }
    }
}
