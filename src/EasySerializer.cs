/*
 * Saves an object graph to a file with BinaryFormatter and reads it back, returning null when the
 * file is absent. Both calls first set a Mono serializer environment variable and then use
 * VersionDeserializationBinder, which maps stored type names onto the running assembly. The two
 * example classes show attribute-based and ISerializable serialization.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public class EasySerializer {
	
	public static void SerializeObjectToFile(object serializableObject, string filePath)
	{
		SetEnvironmentVariables();
		using (Stream stream = File.Open(filePath, FileMode.Create))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new VersionDeserializationBinder();
			binaryFormatter.Serialize(stream, serializableObject);
		}
	}
	
	public static object DeserializeObjectFromFile(string filePath)
	{
		if ( !File.Exists( filePath ) )
        {
            return null;
        }
        SetEnvironmentVariables();
        
        Stream openFileStream = null;
        try
        {
            // The catch covers a file removed between the Exists check and the open; any other
            // open error propagates to the caller.
            openFileStream = File.Open( filePath, FileMode.Open );
			
        }
        catch ( FileNotFoundException)
        {
            return null;
        }
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new VersionDeserializationBinder();
        try
        {
            return binaryFormatter.Deserialize( openFileStream );
        }
        finally
        {
            // Closing in finally releases the file even when Deserialize throws on corrupt or
            // incompatible data.
            openFileStream.Close();
        }
	}
	
    private static void SetEnvironmentVariables()
    {
        System.Environment.SetEnvironmentVariable
            ( "MONO_REFLECTION_SERIALIZER", "yes");
    }
}




public sealed class VersionDeserializationBinder : SerializationBinder 
{ 
    public override Type BindToType( string assemblyName, string typeName )
    { 
	if ( !string.IsNullOrEmpty( assemblyName ) && !string.IsNullOrEmpty( typeName ) ) 
	{ 
		Type typeToDeserialize = null;
		// The assembly name in the stream is replaced by the executing assembly, so data saved by
		// another build still binds by type name; an unknown name yields null.
		assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName; 
		typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName)); 
		return typeToDeserialize; 
	} 
	return null; 
    } 
}


[Serializable]
public class ExampleObjectSerializableAttribute
{
	public string m_text_1;
	public string m_text_2;

	/// <summary>
	/// m_text_3 is left out of the stream, so after a round trip it is null.
	/// </summary>
	[NonSerialized]
	public string m_text_3;
}


[Serializable]
public class ExampleObjectISerializable : ISerializable
{
	public string m_text_1;
	public string m_text_2;

	public ExampleObjectISerializable(SerializationInfo info, StreamingContext context)
	{
		m_text_1 = info.GetValue("m_text_1", typeof(string)) as string;
		m_text_2 = info.GetValue("m_text_2", typeof(string)) as string;
	}

	/// <summary>
	/// The keys written here must match the ones read in the deserializing constructor above.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("m_text_1", m_text_1);
		info.AddValue("m_text_2", m_text_2);
	}			
}
