/*
 * Pulls a version number out of raw bytes: after a given prefix it takes a run of digits and dots,
 * and accepts it when it has three or four components and ends in a digit. extractVersion scans
 * one stream. extractZipVersion scans zip entries in turn and returns the first hit. Both feed
 * bytes through FastBufferedInputStream into the state machine in scanInternal, and an I/O error
 * gives null.
 */
using System;

namespace com.obrotro.wi.localization {
    public class BinaryDataScanner {
        private const int SCAN_PREFIX = 1;
        private const int SCAN_VERSION = 2;
        /// <summary>
        /// Scan state lives in these fields and is reset at the start of each scanInternal call, so
        /// one instance can scan one zip entry after another.
        /// </summary>
        private int scanState;
        private int prefixMatchIndex;
        private int numDots;
        private System.Text.StringBuilder output;

        public virtual string extractVersion(java.io.InputStream @is, string prefixString) {
            var fbis = new FastBufferedInputStream(@is);

            var version = scanInternal(fbis, prefixString);

            try {
                fbis.close();
            } catch (java.io.IOException) {
            }

            return version;
        }

        public virtual string extractZipVersion(java.io.InputStream @is, string prefixString) {
            java.util.zip.ZipInputStream zis = null;
            try {
                zis = new java.util.zip.ZipInputStream(@is);
                // One buffer serves all entries: reading -1 at an entry's end leaves count below
                // 1, so the next read refills from the next entry.
                var fbis = new FastBufferedInputStream(zis);
                while (zis.getNextEntry() != null) {
                    try {
                        var version = scanInternal(fbis, prefixString);
                        if (version != null) {
                            return version;
                        }
                    } finally {
                        // Runs even when a version is being returned.
                        zis.closeEntry();
                    }
                }

                return null;
            } catch (java.io.IOException) {
                // An I/O error in any entry gives null for the whole archive.
                return null;
            } finally {
                if (zis != null) {
                    try {
                        zis.close();
                    } catch (java.io.IOException) {
                    }
                }
            }
        }

        private string scanInternal(FastBufferedInputStream fbis, string prefixString) {
            var prefix = prefixString.ToCharArray();
            var found = false;
            int c;

            try {
                reset();
                do {
                    c = fbis.read();
                    switch (scanState) {
                        case SCAN_PREFIX:
                            // Bytes, as values 0 to 255, are compared with the prefix characters
                            // one by one.
                            if (c == prefix[prefixMatchIndex]) {
                                if ((prefixMatchIndex += 1) == prefix.Length) {
                                    scanState = SCAN_VERSION;
                                }
                            }
                            else {
                                // A mismatched byte that equals the first prefix character starts
                                // a new match of length one: with prefix "ClientVersion=", the
                                // bytes "CCl" leave the index at 2.
                                prefixMatchIndex = c != prefix[0] ? 0 : 1;
                            }
                            break;
                        case SCAN_VERSION:
                            if (Char.IsDigit((char)c)) {
                                output.Append((char)c);
                            }
                            else if (c == '.') {
                                // A dot needs a digit before it, so a dot straight after the
                                // prefix, or the second dot in "1..2", restarts the search.
                                if (output.Length == 0 || !Char.IsDigit(output[output.Length - 1])) {
                                    reset();
                                }
                                else if (numDots > 3) {
                                    reset();
                                }
                                else {
                                    output.Append((char)c);
                                    numDots++;
                                }
                            }
                            else if ((numDots == 2 || numDots == 3) && Char.IsDigit(output[output.Length - 1])) {
                                found = true;
                            }
                            else {
                                reset();
                                // The byte that ended the failed version may itself begin a new
                                // prefix.
                                prefixMatchIndex = c != prefix[0] ? 0 : 1;
                            }
                            break;
                        default:
                            throw new java.lang.IllegalStateException("invalid scanState");
                    }
                } while (!found && c != -1);
            } catch (java.io.IOException) {
                return null;
            }

            return !found ? null : output.ToString();
        }

        private void reset() {
            scanState = SCAN_PREFIX;
            prefixMatchIndex = 0;
            numDots = 0;
            output = new System.Text.StringBuilder();
        }

        /// <summary>
        /// output is first created by reset, which scanInternal calls before any use.
        /// </summary>
        public BinaryDataScanner() {
            scanState = SCAN_PREFIX;
            prefixMatchIndex = 0;
            numDots = 0;
        }
    }

    public class FastBufferedInputStream {
        private const int BUF_SIZE = 16384;
        private java.io.InputStream @in;
        private sbyte[] buf;
        private int ptr;
        private int count;

        public FastBufferedInputStream(java.io.InputStream @in) {
            this.@in = @in;
            buf = new sbyte[BUF_SIZE];
            ptr = 0;
            count = 0;
        }

        public virtual int read() {
            if (ptr >= count) {
                count = @in.read(buf);
                if (count < 1) {
                    return -1;
                }

                ptr = 0;
            }

            // The mask turns the signed byte into 0 to 255, so -1 only ever means end of stream.
            return buf[ptr++] & 255;
        }

        public virtual void close() {
            if (@in != null) {
                @in.close();
                // Nulling the stream makes a second close do nothing.
                @in = null;
                buf = null;
            }
        }
    }
}
