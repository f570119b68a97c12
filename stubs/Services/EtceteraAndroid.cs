// Stand-in for the phone's mail composer (no phone here): the mail it would open is printed and
// the last one is kept for the host to read.
using UnityEngine;

public static class EtceteraAndroid
{
    public static string lastTo, lastSubject, lastBody;

    public static void showEmailComposer(string to, string subject, string body, bool isHTML)
    {
        lastTo = to;
        lastSubject = subject;
        lastBody = body;
        Engine.Print("mail: to " + to + " | subject " + subject + " | body " + body + (isHTML ? " (html)" : ""));
    }
}
