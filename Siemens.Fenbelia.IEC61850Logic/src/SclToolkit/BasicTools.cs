/*
 * Holds shared static helpers for editing an SCL model. Three static events pass item changes,
 * child-count changes and moves to subscribers through the Raise methods, and child-count notices
 * are filtered by type first. AddSubElementsAtCreationTime fills newly created ConnectedAP,
 * Address and SubNetwork elements with default children; for subnetworks it reads the defaults
 * from the singleton configuration preset. EstimateXmlStringLength walks a container tree to size
 * a buffer, and AddToListHash groups objects into ArrayLists kept in a Hashtable. The only state
 * the helpers share is the events and the trace switch.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
   public class BasicTools
   {
      /// <summary>
      /// Decides whether the error traces written by AddSubElementsAtCreationTime are emitted.
      /// </summary>
      private static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_BasicTools", "Alle Traces im Zusammenhang mit BasicTools");


      /// <summary>
      /// These static events keep their subscribers for all callers. Each Raise method invokes its
      /// event only when at least one handler is attached.
      /// </summary>
      static public event SclChildCountChangedHandler SclChildCountChanged;
      static public event SclItemChangedHandler SclItemChanged;
      static public event SclItemMovedHandler SclItemMoved;

      public static void RaiseItemChangedEvent(SclContainer changedContainer)
      {
         if (null != SclItemChanged)
         {
            SclItemChanged(changedContainer);
         }
      }

      /// <summary>
      /// A null argument is ignored silently.
      /// </summary>
      public static void RaiseChildCountChangedEvent(ChildCountChangedEventArgs eargs)
      {
         if (null == eargs)
         {
            return;
         }
         // Only the seven child types listed here reach subscribers, including None. Any other
         // type returns without raising the event.
         if (eargs.ChildType != ChildCountChangedEventType.GOOSEApp3rdParty
             && eargs.ChildType != ChildCountChangedEventType.GOOSEAppSiemens
             && eargs.ChildType != ChildCountChangedEventType.InfoReportApp3rdParty
             && eargs.ChildType != ChildCountChangedEventType.None
             && eargs.ChildType != ChildCountChangedEventType.SclConnectedAP
             && eargs.ChildType != ChildCountChangedEventType.SclSubNetwork
             && eargs.ChildType != ChildCountChangedEventType.TopologyElement
            )
         {
            // do not raise an event for SubAreaElements ...
            return;
         }
         if (null != SclChildCountChanged)
         {
            SclChildCountChanged(eargs);
         }
      }
      public static void RaiseChildMovedEvent(SclContainer oldParent, SclContainer newParent)
      {
         if(null != SclItemMoved)
         {
            SclItemMoved(oldParent, newParent);
         }
      }

      /// <summary>
      /// Returns false when the element is null or when a required child cannot be created.
      /// Elements of any class id not handled here are left unchanged and reported as true.
      /// </summary>
      public static bool AddSubElementsAtCreationTime(Scl newElement)
      {
         if (null == newElement)
         {
            Trace.WriteLineIf(s_traceSwitch.TraceError, "given reference was null", "AddSubElementsAtCreationTime");
            return false;
         }
         switch(newElement.ClassId)
         {
            case SclClassIdNet.ConnectedAP:
            {
               SclConnectedAP connectedAP = (SclConnectedAP)newElement;
               SclAddress newAddress = connectedAP.CreateAddress(-1);
               if (null == newAddress)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create Private", "AddSubElementsAtCreationTime");
                  return false;
               }
               // The new address then goes through the Address case below, so a new ConnectedAP
               // ends up with an Address that holds two P entries.
               return AddSubElementsAtCreationTime(newAddress);
            }
            case SclClassIdNet.Address:
            {
               SclAddress address = (SclAddress)newElement;
               SclP p = address.CreateP(-1);
               if (null == p)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create P", "AddSubElementsAtCreationTime");
               }

               {
                  // Each P gets a type, a matching Value and empty content. The second P below
                  // repeats this for the subnet entry.
                  p.type = "IP";
                  p.Value = "tP_IP";
                  p.Content = String.Empty;
               }
               
               p = address.CreateP(-1);
               if (null == p)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create P", "AddSubElementsAtCreationTime");
               }
               p.type = "IP-SUBNET";
               p.Value = "tP_IP-SUBNET";
               p.Content = String.Empty;

               return true;
            }
            case SclClassIdNet.SubNetwork:
            {
               SclSubNetwork subNetwork = (SclSubNetwork)newElement;
               // The subnetwork type comes from the communication preset, so changing the preset
               // changes what new subnetworks get.
               subNetwork.type = ConfPresetManager.Instance.Preset.CommunicationPresets.SubnetworkPreset.Type;
               SclText subNetworkDescription = subNetwork.CreateText(-1);
               if (null == subNetworkDescription)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create Text", "AddSubElementsAtCreationTime");
                  return false;
               }
               subNetworkDescription.Content = String.Empty;

               SclBitRate bitrate = subNetwork.CreateBitRate(-1);
               if(null == bitrate)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create BitRate", "AddSubElementsAtCreationTime");
                  return false;
               }
               int standardBitrate = ConfPresetManager.Instance.Preset.CommunicationPresets.SubnetworkPreset.Bitrate;
               // The preset integer is stored as text and qualified by unit and multiplier. For
               // example, a preset of 100 gives Content "100" with unit b/s and multiplier M.
               bitrate.Content  = standardBitrate.ToString();
               bitrate.unit = "b/s";
               bitrate.multiplier = "M";

               SclPrivate privateStartAddress = subNetwork.CreatePrivate(-1);
               if (null == privateStartAddress)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create Private", "AddSubElementsAtCreationTime");
                  return false;
               }
               SclCommunication parentCommunication = subNetwork.Parent as SclCommunication;
               // The start-address content is filled only when the parent communication holds
               // exactly one subnetwork. Otherwise the Private keeps only its type.
               if (null != parentCommunication && 1 == parentCommunication.SubNetworkCount)
               {
                  privateStartAddress.Content = ConfPresetManager.Instance.Preset.CommunicationPresets.SubnetworkPreset.AutoAddressStartAddress;
               }
               privateStartAddress.type = "Siemens-Start-Address";

               // The same variable is reused for a second Private that carries the default subnet
               // mask.
               privateStartAddress = subNetwork.CreatePrivate(-1);
               if (null == privateStartAddress)
               {
                  Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create Private", "AddSubElementsAtCreationTime");
                  return false;
               }
               privateStartAddress.type = "Siemens-Default-Subnet-Mask";
               privateStartAddress.Content = ConfPresetManager.Instance.Preset.CommunicationPresets.SubnetworkPreset.SubnetworkMask;

               return true;
            }
            default: 
               break;
         }
         return true;
      }

      /// <summary>
      /// /************** Hint *******************/
      /// Estimate the string length of given sclNetContainer
      /// Works recursive with all children
      /// Watch out, when changing something on this function, because this function really affects performance
      /// /*************Hint ********************/
      /// </summary>
      public static int EstimateXmlStringLength( SclContainer container)
      {
         // A null container contributes nothing, which also ends the recursion safely.
         if (null == container)                 //can't estimate with null reference
         {                                                    
            return 0;
         }
         // Example: a container named with 5 characters holding one leaf whose name has 3
         // characters and whose value has 4 gives 10 + 50 + 6 + 4 + 10 = 80, which is returned as
         // 240.
         int bufferSize = 0;           
         bufferSize += container.SclName.Length * 2;    //Unicode!
         bufferSize += 50;                               //Begin of container (could be more than 50) 
         foreach (Scl child in container.Children)      //SclNetContainer is a subset of Scl
         {
            SclContainer childContainer = child as SclContainer;
            if(null != childContainer)
            {
               // A child container contributes its own untripled estimate, which includes its name
               // and 50 characters of overhead.
               bufferSize += EstimateXmlStringLength(childContainer) / 3;        //recursive call :-)
            }
            else
            {
               // A leaf adds twice its name length, its value length and a fixed 10 for markup.
               bufferSize += child.SclName.Length * 2;               //Unicode
               bufferSize += child.Value.Length;                     //Default SclCharEncoding UTF8*3
               bufferSize += 10;                                    //"<="" />"=3+2; "="= 3+2;
            }
         }
         // The total is tripled once after the untripled child estimates are summed, so nesting
         // levels do not multiply again.
         return (bufferSize*3);    //UTF-8, one character should stand for 3 max. bytes (on unused chars, maybe 4), is weird, but 1 char need 3 bytes, or we are to low if some special characters are in some names. 
      }
      /// <summary>
      /// Groups objects by key, creating an ArrayList the first time a key is seen. A null listObj
      /// is still added.
      /// </summary>
      public static bool AddToListHash(ref Hashtable listHash, object key, object listObj)
      {
         // A null table or a null key returns false without changing anything.
         if (null == listHash || null == key)
         {
            return false;
         }
         if (!listHash.ContainsKey(key))
         {
            listHash.Add(key, new ArrayList());
         }
         ArrayList list = listHash[key] as ArrayList;
         // A key that already maps to something other than an ArrayList makes the method return
         // false, and the object is not added.
         if (null == list)
         {
            return false;
         }
         list.Add(listObj);
         return true;
      }
   }  //public class BasicTools
}     //namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
