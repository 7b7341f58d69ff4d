/*
 * Writes and reads CharacterMPControllerTwo.BodyParts with Unity's NetworkWriter and
 * NetworkReader. The struct has eleven parts (upper and lower spine, head, and upper and lower
 * segments of each hand and leg), and each part is a Vector2 position followed by a float
 * rotation. The stream carries no field names, so the reader must take values in exactly the
 * writer's order. Adding, removing or reordering a field on one side only would shift every later
 * value.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
 [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
 public class GeneratedNetworkCode
 {
  /// <summary>
  /// The order is spine, head, left hand, right hand, left leg, right leg, with upper before lower
  /// and position before rotation.
  /// </summary>
  public static void _WriteBodyParts_CharacterMPControllerTwo(NetworkWriter writer, global::CharacterMPControllerTwo.BodyParts value)
  {
   writer.Write(value.spineUpperPos);
   writer.Write(value.spineUpperRot);
   writer.Write(value.spineLowerPos);
   writer.Write(value.spineLowerRot);
   writer.Write(value.headPos);
   writer.Write(value.headRot);
   writer.Write(value.leftHandUpperPos);
   writer.Write(value.leftHandUpperRot);
   writer.Write(value.leftHandLowerPos);
   writer.Write(value.leftHandLowerRot);
   writer.Write(value.rightHandUpperPos);
   writer.Write(value.rightHandUpperRot);
   writer.Write(value.rightHandLowerPos);
   writer.Write(value.rightHandLowerRot);
   writer.Write(value.leftLegUpperPos);
   writer.Write(value.leftLegUpperRot);
   writer.Write(value.leftLegLowerPos);
   writer.Write(value.leftLegLowerRot);
   writer.Write(value.rightLegUpperPos);
   writer.Write(value.rightLegUpperRot);
   writer.Write(value.rightLegLowerPos);
   writer.Write(value.rightLegLowerRot);
  }

  public static global::CharacterMPControllerTwo.BodyParts _ReadBodyParts_CharacterMPControllerTwo(NetworkReader reader)
  {
   // Object initializer assignments run in written order, so these reads consume the stream in the
   // same sequence the writer produced.
   return new global::CharacterMPControllerTwo.BodyParts { 
 spineUpperPos = reader.ReadVector2(), 
 spineUpperRot = reader.ReadSingle(), 
 spineLowerPos = reader.ReadVector2(), 
 spineLowerRot = reader.ReadSingle(), 
 headPos = reader.ReadVector2(), 
 headRot = reader.ReadSingle(), 
 leftHandUpperPos = reader.ReadVector2(), 
 leftHandUpperRot = reader.ReadSingle(), 
 leftHandLowerPos = reader.ReadVector2(), 
 leftHandLowerRot = reader.ReadSingle(), 
 rightHandUpperPos = reader.ReadVector2(), 
 rightHandUpperRot = reader.ReadSingle(), 
 rightHandLowerPos = reader.ReadVector2(), 
 rightHandLowerRot = reader.ReadSingle(), 
 leftLegUpperPos = reader.ReadVector2(), 
 leftLegUpperRot = reader.ReadSingle(), 
 leftLegLowerPos = reader.ReadVector2(), 
 leftLegLowerRot = reader.ReadSingle(), 
 rightLegUpperPos = reader.ReadVector2(), 
 rightLegUpperRot = reader.ReadSingle(), 
 rightLegLowerPos = reader.ReadVector2(), 
 rightLegLowerRot = reader.ReadSingle(), 
       };
  }

 }
}
