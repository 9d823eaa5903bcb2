/*
 * Builds the avatar-change request for API.UploadPhoto. It carries action 1003, with the user id
 * and chosen photo id in ResData, which the only constructor fills.
 */
using System;
using UnityEngine;

namespace PhotoInfo {
    /// <summary>
    /// Photo上传.
    /// </summary>
    [Serializable]
    public class PhotoRequest : RequestValue
    {
        public PhotoRequest.ResData resData = new PhotoRequest.ResData();

        public PhotoRequest(int user_id, int photo_id)
        {
            action = 1003;
            resData.user_id = user_id;
            resData.photo_id = photo_id;
        }

        [Serializable]
        public class ResData
        {
            public int user_id = 1;
            public int photo_id = 1;
        }
    }

}
