#!/usr/bin/env bash
# Printer stand-in: starts CUPS with Debian's cups-pdf as the default printer "PDF".
# Prints land as PDF files in ~/PDF. Needs root (cupsd, lpadmin).
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd
lpadmin -d PDF
lpstat -p PDF
