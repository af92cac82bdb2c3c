using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.form;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace com.quasato.sdk4csharp.util
{
    public class BeanHelper
    {
        /// <summary>
        /// The RestException in the body of a failed answer; never null. Its simpleName is empty
        /// when the body names no server exception (also when no answer came at all).
        /// </summary>
        public static RestException getRestException(IRestResponse response)
        {
            String text = response.Content;
            if (String.IsNullOrEmpty(text) && response.ErrorException != null)
            {
                text = response.ErrorMessage;
            }
            return toRestException(text);
        }

        public static RestException getRestException(HttpResponseMessage response)
        {
            return toRestException(response.Content == null ? null : response.Content.ReadAsStringAsync().Result);
        }

        private static RestException toRestException(String text)
        {
            RestException restException = null;
            try
            {
                restException = JsonConvert.DeserializeObject<RestException>(text ?? String.Empty);
            }
            catch (JsonException)
            {
            }
            if (restException == null || String.IsNullOrEmpty(restException.simpleName))
            {
                restException = new RestException { message = text ?? String.Empty };
            }
            restException.message = restException.message ?? String.Empty;
            restException.stacktrace = restException.stacktrace ?? String.Empty;
            return restException;
        }

        /// <summary>
        /// The host ending in exactly one "/", so relative service paths can follow it.
        /// </summary>
        public static String validateUrlBase(String host)
        {
            return host.TrimEnd('/') + "/";
        }

        /// <summary>
        /// The rest of the file from its current position.
        /// </summary>
        public static byte[] ReadToEnd(FileStream fileStream)
        {
            return readAll(fileStream);
        }

        /// <summary>
        /// The rest of the stream from its current position.
        /// </summary>
        public byte[] ReadToEnd(Stream stream)
        {
            return readAll(stream);
        }

        private static byte[] readAll(Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The field as the forms paint it: objClass becomes the full name
        /// "com.quasato.bean.form.&lt;Class&gt;" and a missing parentElement an empty one.
        /// </summary>
        public static FormElementComplex copyToFormElementComplex(FormElement formElement)
        {
            String objClass = formElement.objClass ?? String.Empty;
            return new FormElementComplex
            {
                objClass = "com.quasato.bean.form." + objClass.Substring(objClass.LastIndexOf('.') + 1),
                type = formElement.type,
                name = formElement.name,
                label = formElement.label,
                value = formElement.value,
                width = formElement.width,
                height = formElement.height,
                parentElement = formElement.parentElement ?? String.Empty,
                options = formElement.options ?? new List<Option>(),
                validators = formElement.validators ?? new List<Validator>()
            };
        }

        public FormComplex copyToFormElementComplexList(List<FormElement> formElements)
        {
            FormComplex formComplex = new FormComplex();
            foreach (FormElement formElement in formElements)
            {
                formComplex.formElementsComplex.Add(copyToFormElementComplex(formElement));
            }
            return formComplex;
        }
    }
}
