using System;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using System.Drawing;
using System.Drawing.Imaging;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Contains various helper methods for serializing or deserializing objects in the object model.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Serializes the specified object into a byte array via DataContractSerializer
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        public static byte[] SerializeToByteArray<T>(this T obj) where T : class
        {
            // Null in gives null out. The serializer uses the static type T, so a derived instance
            // must be a known type of T.
            if (obj == null) { return null; }

            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserializes the specified xml byte array via DataContractSerializer
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="byteArray"></param>
        public static T Deserialize<T>(this byte[] byteArray) where T : class
        {
            // A null array gives null. T must match the type the data was written as.
            if (byteArray == null) { return default(T); }

            using (MemoryStream stream = new MemoryStream(byteArray))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }

        #region Public Static Functions

        /// <summary>
        /// Uses a BinaryFormatter to serialize the passed object into a byte array.
        /// </summary>
        /// <param name="toSerialize">Object to serialize into a byte array</param>
        /// <returns>Byte array representing the serialized object</returns>
        public static byte[] ObjectToByteArray(object toSerialize)
        {
            // Null input or a serialization failure yields an empty array, never null, and the
            // failure is only traced.
            byte[] serializedObject = new byte[0];

            if (toSerialize != null)
            {
                try
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    MemoryStream ms = new MemoryStream();

                    bFormatter.Serialize(ms, toSerialize);

                    serializedObject = ms.ToArray();
                }
                catch (Exception e)
                {
                    Trace.TraceError("Problem serializing entity of type {0}: {1}", toSerialize.GetType().Name, e.ToString());
                }
            }

            return serializedObject;
        }

        /// <summary>
        /// Converts a byte array to an object via a BinaryFormatter
        /// </summary>
        /// <typeparam name="T">The type of object represented by the byte array</typeparam>
        /// <param name="serializedObject">Byte array representing the serialized object</param>
        /// <returns>The object</returns>
        public static T ByteArrayToObject<T>(byte[] serializedObject) where T : class
        {
            // Returns null on null input, on a failed read, or when the data is not a T, because
            // of the as cast.
            T deserializedObject = null;

            if (serializedObject != null)
            {
                try
                {
                    MemoryStream ms = new MemoryStream();
                    BinaryFormatter bFormatter = new BinaryFormatter();

                    // Write leaves the position at the end, so the stream is rewound before
                    // reading.
                    ms.Write(serializedObject, 0, serializedObject.Length);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    deserializedObject = bFormatter.Deserialize(ms) as T;
                }
                catch (Exception e)
                {
                    Trace.TraceError("Problem deserializing entity of type {0}: {1}", typeof(T).Name, e.ToString());
                }
            }
            else
                Trace.TraceError("Cannot convert the byte array (null) to the specified type");

            return deserializedObject;
        }

        /// <summary>
        /// Uses a MemoryStream to serialize an Image into a byte array.  The image is assumed to be a 
        /// Bitmap in this instance.
        /// </summary>
        /// <param name="image"></param>
        public static byte[] BitmapToArray(Image image)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Always written as BMP, whatever format the image came from.
                image.Save(memoryStream, ImageFormat.Bmp);

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Converts a byte array into an Image object.
        /// </summary>
        /// <param name="bytes">The array to convert</param>
        /// <returns>An Image object</returns>
        public static Image ByteArrayToBitmap(byte[] bytes)
        {
            // The stream is not disposed here, because Image.FromStream needs it kept open for the
            // life of the image. A null array throws.
            return Image.FromStream(new MemoryStream(bytes));
        }

        #endregion
    }
}
