/*
 * The tests serialize generated address-book types with XmlSerializer and read them back. Each
 * checks one part of the XML: element names and a round trip, the Specified flags, defaults and
 * null members that are left out, and which response elements are read. Write chooses the
 * serializer from the object's runtime type, just as the AddressBook example does.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MSNPSharp.MSNWS.MSNABSharingService;
using Xunit;

public class AddressBookTests
{
    static string Write(object o)
    {
        var w = new StringWriter();
        new XmlSerializer(o.GetType()).Serialize(w, o);
        return w.ToString();
    }

    [Fact]
    public void CreateContactRoundTripsThroughXml()
    {
        var request = new CreateContactType { contactInfo = new contactInfoType { emails = new[] { new contactEmailType { email = "a@b.c", Capability = "12345678901234567890" } } } };
        var xml = Write(request);
        var back = (CreateContactType)new XmlSerializer(typeof(CreateContactType)).Deserialize(new StringReader(xml));
        Assert.Equal("a@b.c", back.contactInfo.emails[0].email);
        // Capability is a string, so all 20 digits survive, one digit more than a long can hold.
        Assert.Equal("12345678901234567890", back.contactInfo.emails[0].Capability);
        Assert.Contains("<ContactEmail>", xml);
        // The email type was never set, yet it is still written: ContactEmailPersonal is the
        // enum's first and only member, so a new object already holds it.
        Assert.Contains("<contactEmailType>ContactEmailPersonal</contactEmailType>", xml);
    }

    [Fact]
    public void SpecifiedFlagsDecideWhetherValuesAreWritten()
    {
        var info = new contactInfoType { CID = 42, primaryEmailType = ContactEmailTypeType.ContactEmailPersonal };
        // CID and primaryEmailType are set but not written while their Specified flags are false;
        // XmlSerializer writes a member only when its matching Specified flag is true.
        Assert.DoesNotContain("<CID", Write(info));
        Assert.DoesNotContain("<primaryEmailType", Write(info));
        info.CIDSpecified = true;
        info.primaryEmailTypeSpecified = true;
        Assert.Contains(">42</CID>", Write(info));
        Assert.Contains(">ContactEmailPersonal</primaryEmailType>", Write(info));
        var back = (contactInfoType)new XmlSerializer(typeof(contactInfoType)).Deserialize(new StringReader(Write(info)));
        // On reading, the serializer sets CIDSpecified to true because the CID element is present.
        Assert.True(back.CIDSpecified);
    }

    [Fact]
    public void DefaultsAndNullMembers()
    {
        var xml = Write(new FindMembershipRequestType());
        // A new request already holds a lastChange, written as year 1 with a -08:00 offset, and a
        // deltasOnly value, while the null serviceFilter is left out. Setting lastChange to null
        // removes its element.
        Assert.Contains("<lastChange xmlns=\"http://www.msn.com/webservices/AddressBook\">0001-01-01T00:00:00.0000000-08:00</lastChange>", xml);
        Assert.Contains("<deltasOnly", xml);
        Assert.DoesNotContain("serviceFilter", xml);
        Assert.DoesNotContain("<lastChange", Write(new FindMembershipRequestType { lastChange = null }));
        Assert.DoesNotContain("contactIds", Write(new ABFindByContactsRequestType { abId = "x" }));
        // A null contactIds array writes no element at all; each id in a filled array is written
        // as a guid element.
        Assert.Contains("<guid>g1</guid>", Write(new ABFindByContactsRequestType { contactIds = new[] { "g1" } }));
    }

    [Fact]
    public void ResponseReadsContactAndAddressBookElements()
    {
        const string ns = "http://www.msn.com/webservices/AddressBook";
        var xml = "<ABFindByContactsResponseType><contacts xmlns='" + ns + "'><Contact/><Other/></contacts><ab xmlns='" + ns + "'><abId>id1</abId></ab></ABFindByContactsResponseType>";
        var r = (ABFindByContactsResponseType)new XmlSerializer(typeof(ABFindByContactsResponseType)).Deserialize(new StringReader(xml));
        // The unknown Other element is skipped, so only the one Contact is read into contacts.
        Assert.Single(r.contacts);
        Assert.Equal("id1", r.ab.abId);
        // The reply has no lastChange element, so it reads back as null.
        Assert.Null(r.ab.lastChange);
    }
}
