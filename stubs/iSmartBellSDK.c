/*
 * Stand-in for the native iSmartBellSDK.dll and the call-bell devices behind it, which can't be
 * had here. The build compiles it into libiSmartBellSDK.so beside the program and the test
 * assembly; Mono loads it for [DllImport("iSmartBellSDK.dll")].
 *
 * Every call that reaches a device appends one line to the file named by ISMARTBELL_LOG: the
 * call, the address or serial port, the device number, the command, the length and the payload
 * in hex. The device then answers through the registered callback, as a device does: an IF8
 * configuration message with its own command, IF6 0xc9 and 0xca with 0xf3, 0xcb to 0xce with 0,
 * the serial online check with 0x40, the time update with 0x84. Answers come only on the serial
 * ports and the IP port that were added, and never from a device whose address or port
 * ("COM<n>") is listed in ISMARTBELL_SILENT, comma-separated.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar16;
typedef int (*MESSAGE_CALLBACK)(int nComPort, int nEquID, int nCommand, void *pParam, int nLen, void *pContext);
typedef int (*MESSAGE_CALLBACK_IF8)(const wchar16 *lpszEquAddress, unsigned nEquPort, unsigned nRevPort, int nEquID,
                                    int nCommand, void *pParam, int nLen, void *pContext);

static MESSAGE_CALLBACK com_callback;
static void *com_context;
static MESSAGE_CALLBACK_IF8 ip_callback;
static void *ip_context;
static unsigned ip_port;
static int com_ports[256];

static void ascii(const wchar16 *s, char *out, size_t size)
{
    size_t i = 0;
    while (s && s[i] && i + 1 < size) {
        out[i] = (char)s[i];
        i++;
    }
    out[i] = 0;
}

static void log_line(const char *call, const char *device, int equ, int command, const unsigned char *data, int len)
{
    const char *path = getenv("ISMARTBELL_LOG");
    FILE *f = path && *path ? fopen(path, "a") : NULL;
    if (!f)
        return;
    fprintf(f, "%s %s equ=%d cmd=0x%02x len=%d data=", call, device, equ, command, len);
    for (int i = 0; data && i < len; i++)
        fprintf(f, "%02x", data[i]);
    fputc('\n', f);
    fclose(f);
}

static int silent(const char *device)
{
    const char *list = getenv("ISMARTBELL_SILENT");
    size_t n = strlen(device);
    for (const char *p = list; p && *p; p = strchr(p, ',') ? strchr(p, ',') + 1 : "")
        if (strncmp(p, device, n) == 0 && (p[n] == ',' || p[n] == 0))
            return 1;
    return 0;
}

static void answer_ip(const wchar16 *address, const char *device, unsigned equ_port, int equ, int command)
{
    if (ip_callback && ip_port && !silent(device))
        ip_callback(address, equ_port, ip_port, equ, command, NULL, 0, ip_context);
}

static void answer_com(int port, int equ, int command)
{
    char device[16];
    snprintf(device, sizeof device, "COM%d", port);
    if (com_callback && port >= 0 && port < 256 && com_ports[port] && !silent(device))
        com_callback(port, equ, command, NULL, 0, com_context);
}

int IF_Init(void)
{
    return 1;
}

int IF_UnInit(void)
{
    com_callback = NULL;
    ip_callback = NULL;
    ip_port = 0;
    memset(com_ports, 0, sizeof com_ports);
    return 1;
}

int IF_SetMessageCallback(MESSAGE_CALLBACK callback, void *pContext)
{
    com_callback = callback;
    com_context = pContext;
    return 1;
}

int IF_SetMessageCallback_IF8(MESSAGE_CALLBACK_IF8 callback, void *pContext)
{
    ip_callback = callback;
    ip_context = pContext;
    return 1;
}

int IF_AddEquIPPort(unsigned nPort, int nEquType)
{
    char device[32];
    snprintf(device, sizeof device, "port=%u type=%d", nPort, nEquType);
    log_line("IF_AddEquIPPort", device, 0, 0, NULL, 0);
    ip_port = nPort;
    return 1;
}

int IF_AddCOMPortEqu(int nPort, int nEquType, int nButerate)
{
    char device[48];
    snprintf(device, sizeof device, "COM%d type=%d baud=%d", nPort, nEquType, nButerate);
    log_line("IF_AddCOMPortEqu", device, 0, 0, NULL, 0);
    if (nPort < 0 || nPort >= 256 || nButerate <= 0)
        return 0;
    com_ports[nPort] = 1;
    return 1;
}

int IF_SendConfigMessage(const wchar16 *lpszEquAddress, unsigned nEquPort, unsigned nSendPort, int nEquID,
                         int nCommand, const unsigned char *pParam, int nLen)
{
    char device[64];
    (void)nSendPort;
    ascii(lpszEquAddress, device, sizeof device);
    log_line("IF_SendConfigMessage", device, nEquID, nCommand, pParam, nLen);
    answer_ip(lpszEquAddress, device, nEquPort, nEquID, nCommand);
    return 1;
}

int IF_SendUpdateTimeMessage(const wchar16 *lpszEquAddress, unsigned nSendPort, int nEquID)
{
    char device[64];
    ascii(lpszEquAddress, device, sizeof device);
    log_line("IF_SendUpdateTimeMessage", device, nEquID, 0x84, NULL, 0);
    answer_ip(lpszEquAddress, device, nSendPort, nEquID, 0x84);
    return 1;
}

int IF_SendConfigMessage_IF6(int nComPort, int nCommand, int nEquID, int nSubCommand, int nCount,
                             const unsigned char *pParam, int nLen)
{
    char device[48];
    snprintf(device, sizeof device, "COM%d nCommand=%d nCount=%d", nComPort, nCommand, nCount);
    log_line("IF_SendConfigMessage_IF6", device, nEquID, nSubCommand, pParam, nLen);
    if (nSubCommand == 0xc9 || nSubCommand == 0xca)
        answer_com(nComPort, nEquID, 0xf3);
    else if (nSubCommand >= 0xcb && nSubCommand <= 0xce)
        answer_com(nComPort, nEquID, 0);
    return 1;
}

int IF_SendOnlineCheckMessage_IF6(int nComPort, int nEquID)
{
    char device[16];
    snprintf(device, sizeof device, "COM%d", nComPort);
    log_line("IF_SendOnlineCheckMessage_IF6", device, nEquID, 0x40, NULL, 0);
    answer_com(nComPort, nEquID, 0x40);
    return 1;
}
