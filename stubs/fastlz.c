/* Stands for fastlz.dll (HdcToImg.dlName): a FastLZ level-1 decoder written from
 * the format description, for running Library under Mono on Linux. */

/* Decompresses length bytes of FastLZ level-1 data from input into output,
 * writing at most maxout bytes. Returns the bytes written, or 0 when the data
 * is not level 1, is cut short, points before the start or would overrun maxout. */
int fastlz_decompress_xx(const void *input, int length, void *output, int maxout)
{
    const unsigned char *ip = (const unsigned char *)input;
    const unsigned char *ip_end = ip + length;
    unsigned char *out = (unsigned char *)output;
    int op = 0;

    if (length <= 0 || (ip[0] >> 5) != 0)
        return 0;

    while (ip < ip_end) {
        unsigned int ctrl = *ip++;
        if ((ctrl >> 5) == 0) {
            /* literal run of ctrl+1 bytes */
            int run = (int)ctrl + 1;
            if (ip_end - ip < run || maxout - op < run)
                return 0;
            while (run--)
                out[op++] = *ip++;
        } else {
            /* back-reference: len+2 bytes from op - ofs - 1 */
            int len = (int)(ctrl >> 5);
            int ref;
            if (len == 7) {
                if (ip >= ip_end)
                    return 0;
                len += *ip++;
            }
            if (ip >= ip_end)
                return 0;
            ref = op - (int)(((ctrl & 31) << 8) | *ip++) - 1;
            len += 2;
            if (ref < 0 || maxout - op < len)
                return 0;
            while (len--)
                out[op++] = out[ref++];
        }
    }
    return op;
}
