/*
 * Posts a rating request as JSON to the rating endpoint. Any response status of 400 or above
 * becomes an HttpException, and on success nothing is returned.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Evrefen.Shared;

namespace Evrefen.Net
{
    public class RatingService : IRatingService
    {
        private readonly IJsonSerializer _serializer;

        public RatingService(IJsonSerializer serializer)
        {
            _serializer = serializer;
        }

        async Task IRatingService.SendAsync(RatingRequest source)
        {
            var api = new WebApiService(_serializer);
            HttpResponseMessage response =
                await api.PostAsync(WebApiPaths.AppRatingPath, source);
            // For example, a 404 throws with code 404, while a 3xx status passes without an
            // exception.
            if ((int) response.StatusCode >= 400)
            {
                throw new HttpException((int) response.StatusCode, "The rating couldn't sent.");
            }
        }
    }
}
