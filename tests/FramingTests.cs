using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClientServerCommon;
using NetMessageCommon;
using Xunit;

// NetTools framing: flag (1), message id (2), body length (4), protobuf body.
public class FramingTests
{
    const int MaxMessageLen = 102400; // SocketParam.MAX_MESSAGE_LEN
    static readonly MessageRegister Register = new CGMessageRegister();

    static byte[] Encode(params string[] requests)
    {
        var messages = requests.Select(r => new NetMessage(Register.getMessageType(new CGTest()), new CGTest { request = r }, 0)).ToList();
        return NetTools.encodeNetMessage2StreamSendPackage(messages, Register.ProbuffRegister).ToArray();
    }

    static List<string> Feed(ref MemoryStream temp, byte[] bytes, int from, int count)
    {
        byte[] part = new byte[count];
        Array.Copy(bytes, from, part, 0, count);
        return NetTools.writeTempReceiveBuff(part, count, ref temp, "test", Register.ProbuffRegister)
                       .Select(m => ((CGTest)m.ProbuffObject).request).ToList();
    }

    [Theory]
    [InlineData(1)]   // inside the header
    [InlineData(7)]   // header complete, body missing
    [InlineData(10)]  // inside the body
    public void FrameSplitAcrossReadsDecodesOnceComplete(int splitAt)
    {
        byte[] frame = Encode("split frame");
        MemoryStream temp = null;
        Assert.Empty(Feed(ref temp, frame, 0, splitAt));
        Assert.Equal(splitAt, temp.Length);
        Assert.Equal(new[] { "split frame" }, Feed(ref temp, frame, splitAt, frame.Length - splitAt));
        Assert.Equal(0, temp.Length);
    }

    [Fact]
    public void JoinedFramesDecodeAndTheRemainderWaits()
    {
        byte[] frames = Encode("one", "two", "three");
        MemoryStream temp = null;
        Assert.Equal(new[] { "one", "two" }, Feed(ref temp, frames, 0, frames.Length - 2));
        Assert.Equal(new[] { "three" }, Feed(ref temp, frames, frames.Length - 2, 2));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void BodyOverMaxMessageLenIsRefused(int overMax, bool refused)
    {
        byte[] header = new byte[7];
        BitConverter.GetBytes((ushort)Register.getMessageType(new CGTest())).CopyTo(header, 1);
        BitConverter.GetBytes(MaxMessageLen + overMax).CopyTo(header, 3);
        MemoryStream temp = null;
        if (refused)
        {
            Assert.Throws<InvalidDataException>(() => Feed(ref temp, header, 0, header.Length));
        }
        else
        {
            Assert.Empty(Feed(ref temp, header, 0, header.Length));
        }
    }
}
