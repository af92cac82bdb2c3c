/*
 * Wraps four bookmark calls of a REST service (list, create, rename, delete) for the host given at
 * construction. Each call builds a RestSharp request carrying the stored authorization token, gets
 * a fresh client from ClientImpl.getClient and runs it synchronously. An OK answer ends the call.
 * A 400 or 500 answer that names a server exception is mapped to the SDK exception from that
 * method's own list. Any other failed answer becomes UnknownException. Unlike
 * ClientImpl.throwRestException, a 401 here also becomes UnknownException, not
 * AuthenticationException.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.util;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Client for the current user's folder bookmarks. Every public method turns any failure,
    /// other than the typed server exceptions it raises itself, into a WebserviceException.
    /// </summary>
    public class BookmarkImpl : ClientImpl
    {
        /// <summary>
        /// Base URL passed unchanged to getClient on each call; a null or empty value is only
        /// caught there, as AuthenticationException at the first call, not in the constructor.
        /// </summary>
        private string host;
        private MediaType mediaType;
        /// <summary>
        /// Stays null until setAuthorizationToken is called; every request copies the current value
        /// into its Authorization header when it is built.
        /// </summary>
        private string authorizationToken = null;

        public BookmarkImpl(String host)
        {
            this.host = host;
            this.mediaType = new MediaType();
        }

        /// <summary>
        /// Can be replaced between calls; requests already built keep the header they were given.
        /// </summary>
        public void setAuthorizationToken(string authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// Gets bookmarked directories.
        /// </summary>
        /// <returns>Bookmark list</returns>
        public List<Bookmark> getUserBookmarks()
        {
            // The typed exceptions leave as they are; the catch below wraps every other exception
            // in a WebserviceException whose message holds the original exception text.
            try
            {
                // Fixed service path from UriHelper with no placeholders, so the server decides
                // whose bookmarks these are, presumably from the Authorization header.
                var request = new RestRequest(UriHelper.BOOKMARK_GET_ALL_BY_USER, Method.GET);//GET

                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);

                // A new RestClient per call, with only the JSON deserializer registered by
                // getClient; nothing is kept between calls.
                var client = getClient(host);
                var response = client.Execute(request);

                // Only an OK answer replaces this empty list, and a body that is JSON null then
                // yields null instead of a list; every other status throws, so the empty list
                // itself is never returned.
                List<Bookmark> bookmarks = new List<Bookmark>();

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Dates in the body are read as epoch microseconds; unlike
                    // ClientImpl.execute<T>, no NodeConverter is passed.
                    bookmarks = JsonConvert.DeserializeObject<List<Bookmark>>(response.Content,
                                  new MicrosecondEpochConverter());
                }
                else
                {
                    // Parsed from the error body of the failed answer before the status is
                    // examined, so both branches below can quote its text and stack trace.
                    RestException restException = BeanHelper.getRestException(response);

                    // Only 500 and 400 answers are expected to carry a server exception name worth
                    // mapping.
                    if (response.StatusCode == HttpStatusCode.InternalServerError
                        || response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        // A null name passes this test; switching on a null string falls to
                        // default, so it still ends as UnknownException.
                        if (restException.simpleName != String.Empty)
                        {
                            // For example, message "x" and stacktrace "y" give "BookmarkImpl
                            // (getUserBookmarks):x", a newline, then SERVER_STACKTRACE followed by
                            // "y".
                            String fullMsg = "BookmarkImpl (getUserBookmarks):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                            // Names outside this list, such as "LockException", which
                            // createBookmark does map, end in default as UnknownException.
                            switch (restException.simpleName)
                            {

                                case ("PrincipalAdapterException"):
                                    throw new PrincipalAdapterException(fullMsg);

                                case ("RepositoryException"):
                                    throw new RepositoryException(fullMsg);

                                case ("DatabaseException"):
                                    throw new DatabaseException(fullMsg);

                                case ("AccessDeniedException"):
                                    throw new AccessDeniedException(fullMsg);

                                default:
                                    throw new UnknownException(fullMsg);
                            }
                        }
                        else
                        {
                            // The RestException object itself is concatenated here, so its
                            // ToString text stands in for the message.
                            throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                        }
                    }
                    else
                    {
                        // A 404 answer, for example, gives "HTTP error code NotFound: ..." because
                        // the status enum prints its name, not its number.
                        throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                }

                return bookmarks;
            }
            catch (WebserviceException)
            {
                // Rethrows without wrapping, so the original type and stack trace reach the
                // caller.
                throw;
            }
            catch (Exception exc)
            {
                // Keeps both the short message and the full exception text, including the inner
                // stack trace, in one string.
                string msg = "BookmarkImpl (getUserBookmarks)\n" + exc.Message + "\n\n" + exc.ToString();
                throw new WebserviceException(msg);
            }
        }

        /// <summary>
        /// Create new bookmark to a folder
        /// </summary>
        /// <param name="uuid">The folder uuid</param>
        /// <param name="name">New bookmark name</param>
        public void createBookmark(String uuid, String name)
        {
            try
            {
                var request = new RestRequest(UriHelper.BOOKMARK_POST_CREATE, Method.POST);//POST
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);

                // The uuid is normalised by FormatUtils.formatUuid before sending, while the name
                // goes as given; on a POST, RestSharp sends these parameters as form fields in the
                // body.
                request.AddParameter("uuid", FormatUtils.formatUuid(uuid));
                request.AddParameter("name", name);

                var client = getClient(host);
                var response = client.Execute(request);

                // Success returns nothing, and the answer body is not read.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                }
                else
                {
                    RestException restException = BeanHelper.getRestException(response);

                    if (response.StatusCode == HttpStatusCode.InternalServerError
                        || response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        if (restException.simpleName != String.Empty)
                        {
                            String fullMsg = "BookmarkImpl (createBookmark):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                            // This list adds PathNotFoundException, LockException and
                            // ItemExistsException to the four names the other methods map,
                            // covering a missing folder, a lock or an existing bookmark.
                            switch (restException.simpleName)
                            {

                                case ("PathNotFoundException"):
                                    throw new PathNotFoundException(fullMsg);

                                case ("PrincipalAdapterException"):
                                    throw new PrincipalAdapterException(fullMsg);

                                case ("RepositoryException"):
                                    throw new RepositoryException(fullMsg);

                                case ("DatabaseException"):
                                    throw new DatabaseException(fullMsg);

                                case ("LockException"):
                                    throw new LockException(fullMsg);

                                case ("ItemExistsException"):
                                    throw new ItemExistsException(fullMsg);

                                case ("AccessDeniedException"):
                                    throw new AccessDeniedException(fullMsg);

                                default:
                                    throw new UnknownException(fullMsg);
                            }
                        }
                        else
                        {
                            throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                        }
                    }
                    else
                    {
                        throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                }
            }
            catch (WebserviceException)
            {
                throw;
            }
            catch (Exception exc)
            {
                // Wraps every failure other than the typed exceptions thrown above.
                string msg = "BookmarkImpl (createBookmark)\n" + exc.Message + "\n\n" + exc.ToString();
                throw new WebserviceException(msg);
            }
        }

        /// <summary>
        /// Modifies a bookmark.
        /// </summary>
        /// <param name="bookmarkId"></param>
        /// <param name="name">Name of the bookmark shortcut.</param>
        public void renameBookmark(int bookmarkId, String name)
        {
            try
            {
                // The PUT path holds a "{0}" placeholder for the bookmark id.
                var request = new RestRequest(UriHelper.BOOKMARK_PUT_RENAME, Method.PUT);//PUT
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);

                // Fills the "{0}" segment of the path with the decimal id, for example 42 gives
                // "42".
                request.AddUrlSegment("0", bookmarkId.ToString());
                // On a PUT, the new name travels as a form field, not in the URL.
                request.AddParameter("name", name);

                var client = getClient(host);
                var response = client.Execute(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                }
                else
                {
                    RestException restException = BeanHelper.getRestException(response);

                    if (response.StatusCode == HttpStatusCode.InternalServerError
                        || response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        if (restException.simpleName != String.Empty)
                        {
                            String fullMsg = "BookmarkImpl (renameBookmark):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                            // Same four names as getUserBookmarks; any other name, LockException
                            // included, becomes UnknownException.
                            switch (restException.simpleName)
                            {
                                case ("PrincipalAdapterException"):
                                    throw new PrincipalAdapterException(fullMsg);

                                case ("RepositoryException"):
                                    throw new RepositoryException(fullMsg);

                                case ("DatabaseException"):
                                    throw new DatabaseException(fullMsg);

                                case ("AccessDeniedException"):
                                    throw new AccessDeniedException(fullMsg);

                                default:
                                    throw new UnknownException(fullMsg);
                            }
                        }
                        else
                        {
                            throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                        }
                    }
                    else
                    {
                        // Statuses other than 400 and 500 never look at the server exception name,
                        // even when the body carries one.
                        throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                }
            }
            catch (WebserviceException)
            {
                throw;
            }
            catch (Exception exc)
            {
                string msg = "BookmarkImpl (renameBookmark)\n" + exc.Message + "\n\n" + exc.ToString();
                // Wraps failures such as a missing host or a transport error that getClient or
                // Execute raise before any status check.
                throw new WebserviceException(msg);
            }
        }

        /// <summary>
        /// Deletes the bookmark with this id; it sends no body, and an OK answer ends the call with
        /// nothing returned.
        /// </summary>
        public void deleteBookmark(int bookmarkId)
        {
            try
            {
                var request = new RestRequest(UriHelper.BOOKMARK_DEL_DELETE, Method.DELETE);//DELETE
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);

                // The id goes only in the "{0}" path segment; this request has no other
                // parameters.
                request.AddUrlSegment("0", bookmarkId.ToString());

                var client = getClient(host);
                var response = client.Execute(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                }
                else
                {
                    RestException restException = BeanHelper.getRestException(response);

                    if (response.StatusCode == HttpStatusCode.InternalServerError
                        || response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        if (restException.simpleName != String.Empty)
                        {
                            String fullMsg = "BookmarkImpl (deleteBookmark):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                            // Same mapping as renameBookmark, so a server name outside these four
                            // is reported as UnknownException.
                            switch (restException.simpleName)
                            {
                                case ("PrincipalAdapterException"):
                                    throw new PrincipalAdapterException(fullMsg);

                                case ("RepositoryException"):
                                    throw new RepositoryException(fullMsg);

                                case ("DatabaseException"):
                                    throw new DatabaseException(fullMsg);

                                case ("AccessDeniedException"):
                                    throw new AccessDeniedException(fullMsg);

                                default:
                                    throw new UnknownException(fullMsg);
                            }
                        }
                        else
                        {
                            throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                        }
                    }
                    else
                    {
                        // For example, a 401 from a missing or expired token ends here as
                        // UnknownException, not as AuthenticationException.
                        throw new UnknownException("HTTP error code " + response.StatusCode.ToString() + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                }
            }
            catch (WebserviceException)
            {
                throw;
            }
            catch (Exception exc)
            {
                string msg = "BookmarkImpl (deleteBookmark)\n" + exc.Message + "\n\n" + exc.ToString();
                // The message starts with "BookmarkImpl (deleteBookmark)" so the failing call can
                // be told apart from the other three in logs.
                throw new WebserviceException(msg);
            }
        }
    }
}
