using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    /// <summary>
    /// Writes records through a real BinaryFormatter and reads them back, and builds streams of
    /// older schemas.
    /// </summary>
    internal static class Formatter
    {
        public static T RoundTrip<T>(T record)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, record);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Reads back as T a stream that holds only the given key and value pairs.
        /// </summary>
        public static T Old<T>(params object[] keysAndValues)
        {
            return (T)RoundTrip<object>(new OldStream(typeof(T), keysAndValues));
        }

        /// <summary>
        /// Asserts that reading fails with a SerializationException; Mono hands it on wrapped in a
        /// TargetInvocationException.
        /// </summary>
        public static void AssertRefused(Action read)
        {
            var exception = Record.Exception(read);
            if (exception is TargetInvocationException)
            {
                exception = exception.InnerException;
            }

            Assert.IsType<SerializationException>(exception);
        }

        /// <summary>
        /// Asserts that every public property of the two objects holds the same value.
        /// </summary>
        public static void AssertSameProperties(object expected, object actual)
        {
            Assert.Equal(expected.GetType(), actual.GetType());
            foreach (var property in expected.GetType().GetProperties())
            {
                Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)), property.Name);
            }
        }

        [Serializable]
        private sealed class OldStream : ISerializable
        {
            private readonly Type type;
            private readonly object[] keysAndValues;

            public OldStream(Type type, object[] keysAndValues)
            {
                this.type = type;
                this.keysAndValues = keysAndValues;
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.SetType(this.type);
                for (int i = 0; i < this.keysAndValues.Length; i += 2)
                {
                    info.AddValue((string)this.keysAndValues[i], this.keysAndValues[i + 1]);
                }
            }
        }
    }
}
