/*
 * Wraps an S3 TransferUtility fixed to one bucket and the US East 1 region, and uses it to upload
 * local files, check whether an object key exists and list keys under a prefix. The constructor
 * builds the utility once, and all three methods then reuse it and its S3Client.
 */
using System;
using System.Collections.Generic;
using Amazon.S3.Transfer;
using Amazon.S3;
using Amazon;
using Amazon.S3.Model;
using System.Linq;

namespace TalraRio.Helpers
{
    public class AWSTransfer
    {
        private TransferUtility _transferUtility;
        private string _bucket;

        public AWSTransfer()
        {
            _bucket = "almetromedia";

            _transferUtility = new TransferUtility("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", RegionEndpoint.USEast1);
        }


        public void UploadFile(string filePath, string targetPath)
        {
            try
            {
                // The target path is used as the object key inside the bucket, so it has no
                // leading bucket name.
                TransferUtilityUploadRequest request = new TransferUtilityUploadRequest()
                {
                    BucketName = _bucket,
                    FilePath = filePath,
                    Key = targetPath//just object key here
                };

                _transferUtility.Upload(request);//aws will guess content type, do not need add.
            }
            catch (Exception ex)
            {

                // The exception is rethrown unchanged, so callers see the original S3 or IO error
                // and its stack trace.
                throw;
            }
        }

        public bool FileExists(string filePath)
        {
            try
            {
                // Existence is checked by fetching the whole object, not just its metadata.
                GetObjectRequest request = new GetObjectRequest() { BucketName = _bucket, Key = filePath };
                _transferUtility.S3Client.GetObject(request);
                return true;
            }
            catch (Exception ex)
            {
                // Every exception counts as "not found", so network or permission failures also
                // return false.
                return false;
            }
        }

        public List<string> GetFileList(string searchPath)
        {
            try
            {
                // The bucket name is written here directly rather than read from _bucket, so both
                // must be changed together.
                Amazon.S3.Model.ListObjectsRequest listRequest = new ListObjectsRequest()
                {
                    BucketName = "almetromedia",
                    Prefix = searchPath
                };

                Amazon.S3.Model.ListObjectsResponse lr = _transferUtility.S3Client.ListObjects(listRequest);

                // Only the keys of this single response are returned, in the order S3 lists them.
                return lr.S3Objects.Select(o => o.Key).ToList();

            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }
}
