/*
 * Main builds each request with an object initializer and hands it to Write, which chooses the
 * serializer from the object's runtime type, so every generated address-book type prints the same
 * way. The reply string is then parsed with a serializer made for the response type, and its
 * fields are read straight off the result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MSNPSharp.MSNWS.MSNABSharingService;

// Writes two address-book requests as XML and reads a find-by-contacts response back.
static class Program
{
    static void Main()
    {
        Write(new FindMembershipRequestType
        {
            serviceFilter = new ServiceFilter { Types = new[] { ServiceName.Messenger } },
            view = "Full",
        });
        Write(new CreateContactType
        {
            contactInfo = new contactInfoType
            {
                emails = new[] { new contactEmailType { email = "friend@example.com", isMessengerEnabled = true, Capability = "0" } },
                displayName = "Friend",
            },
        });

        // The root element has no namespace, while contacts and ab declare the address-book one;
        // AddressBookTests reads the same shape back. The two Contact elements make
        // contacts.Length print 2.
        const string reply = "<ABFindByContactsResponseType>"
            + "<contacts xmlns=\"http://www.msn.com/webservices/AddressBook\"><Contact /><Contact /></contacts>"
            + "<ab xmlns=\"http://www.msn.com/webservices/AddressBook\"><abId>00000000-0000-0000-0000-000000000000</abId><lastChange>2011-05-04T10:00:00-07:00</lastChange></ab>"
            + "</ABFindByContactsResponseType>";
        var response = (ABFindByContactsResponseType)new XmlSerializer(typeof(ABFindByContactsResponseType)).Deserialize(new StringReader(reply));
        Console.WriteLine("Read back: {0} contacts, address book {1}, last change {2}", response.contacts.Length, response.ab.abId, response.ab.lastChange);
    }

    static void Write(object request)
    {
        var writer = new StringWriter();
        // The serializer is built from request.GetType(), so the element names and members come
        // from the concrete request class and not from the declared parameter type object.
        new XmlSerializer(request.GetType()).Serialize(writer, request);
        Console.WriteLine(writer);
        Console.WriteLine();
    }
}
