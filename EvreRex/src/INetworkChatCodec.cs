/*
 * Audio encoder contract: RecordFormat gives the capture format, and Encode returns the encoded
 * bytes for a slice of captured data.
 */
using System;
using NAudio.Wave;

namespace EvreRex
{
    // 音频编码
    interface INetworkChatCodec : IDisposable
    {
        // 录音格式
        WaveFormat RecordFormat { get; }
        byte[] Encode(byte[] data, int offset, int length);
    }
}
