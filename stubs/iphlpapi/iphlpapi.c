/* Stand-in for GetAdaptersInfo of Windows' iphlpapi.dll, which CommonLib's CommUtil calls through
 * DllImport (GetMacAddressList, GetIPAddressList, GetIPAddressFromMac, ...), for running under Mono
 * on Linux. It lists this machine's network interfaces from getifaddrs: one entry per interface
 * with an IPv4 address, its hardware address (from /sys/class/net), first address and mask, and
 * the type Windows gives it (24 loopback, 6 Ethernet). The layout is the one CommUtil marshals
 * (IP_ADAPTER_INFO with 32-bit lease times). Mono finds this library by the dllmap that
 * `make install` writes, or as libiphlpapi.so beside the program. */
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NO_DATA 232

typedef struct { char String[16]; } IP_ADDRESS_STRING;

typedef struct _IP_ADDR_STRING {
    struct _IP_ADDR_STRING *Next;
    IP_ADDRESS_STRING IpAddress;
    IP_ADDRESS_STRING IpMask;
    int32_t Context;
} IP_ADDR_STRING;

typedef struct _IP_ADAPTER_INFO {
    struct _IP_ADAPTER_INFO *Next;
    int32_t ComboIndex;
    char AdapterName[260];
    char Description[132];
    uint32_t AddressLength;
    unsigned char Address[8];
    int32_t Index;
    uint32_t Type;
    uint32_t DhcpEnabled;
    IP_ADDR_STRING *CurrentIpAddress;
    IP_ADDR_STRING IpAddressList;
    IP_ADDR_STRING GatewayList;
    IP_ADDR_STRING DhcpServer;
    int32_t HaveWins;
    IP_ADDR_STRING PrimaryWinsServer;
    IP_ADDR_STRING SecondaryWinsServer;
    int32_t LeaseObtained;
    int32_t LeaseExpires;
} IP_ADAPTER_INFO;

/* Reads "aa:bb:cc:dd:ee:ff" from /sys/class/net/<name>/address; returns the byte count. */
static unsigned read_mac(const char *name, unsigned char *mac)
{
    char path[300];
    unsigned v[6];
    FILE *f;
    int n;
    snprintf(path, sizeof path, "/sys/class/net/%s/address", name);
    f = fopen(path, "r");
    if (!f) return 0;
    n = fscanf(f, "%x:%x:%x:%x:%x:%x", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5]);
    fclose(f);
    if (n != 6) return 0;
    for (n = 0; n < 6; n++) mac[n] = (unsigned char)v[n];
    return 6;
}

uint32_t GetAdaptersInfo(IP_ADAPTER_INFO *pAdapterInfo, uint32_t *pOutBufLen)
{
    struct ifaddrs *list, *it;
    uint32_t count = 0, i = 0;

    if (!pOutBufLen) return ERROR_INVALID_PARAMETER;
    if (getifaddrs(&list) != 0) return ERROR_NO_DATA;
    for (it = list; it; it = it->ifa_next)
        if (it->ifa_addr && it->ifa_addr->sa_family == AF_INET) count++;
    if (count == 0) { freeifaddrs(list); return ERROR_NO_DATA; }
    if (!pAdapterInfo || *pOutBufLen < count * sizeof(IP_ADAPTER_INFO)) {
        *pOutBufLen = count * sizeof(IP_ADAPTER_INFO);
        freeifaddrs(list);
        return ERROR_BUFFER_OVERFLOW;
    }

    memset(pAdapterInfo, 0, count * sizeof(IP_ADAPTER_INFO));
    for (it = list; it; it = it->ifa_next) {
        IP_ADAPTER_INFO *a;
        if (!it->ifa_addr || it->ifa_addr->sa_family != AF_INET) continue;
        a = &pAdapterInfo[i];
        a->Next = (i + 1 < count) ? &pAdapterInfo[i + 1] : NULL;
        a->Index = a->ComboIndex = (int32_t)if_nametoindex(it->ifa_name);
        snprintf(a->AdapterName, sizeof a->AdapterName, "%s", it->ifa_name);
        snprintf(a->Description, sizeof a->Description, "%s", it->ifa_name);
        a->AddressLength = read_mac(it->ifa_name, a->Address);
        a->Type = (it->ifa_flags & IFF_LOOPBACK) ? 24 : 6;
        inet_ntop(AF_INET, &((struct sockaddr_in *)it->ifa_addr)->sin_addr, a->IpAddressList.IpAddress.String, 16);
        if (it->ifa_netmask)
            inet_ntop(AF_INET, &((struct sockaddr_in *)it->ifa_netmask)->sin_addr, a->IpAddressList.IpMask.String, 16);
        strcpy(a->GatewayList.IpAddress.String, "0.0.0.0");
        strcpy(a->GatewayList.IpMask.String, "0.0.0.0");
        a->CurrentIpAddress = &a->IpAddressList;
        i++;
    }
    freeifaddrs(list);
    return ERROR_SUCCESS;
}
