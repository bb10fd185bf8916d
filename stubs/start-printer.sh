#!/usr/bin/env bash
# Printer stand-in: starts CUPS with Debian's cups-pdf as the default printer "PDF".
# Prints land as PDF files in ~/PDF. Needs root (cupsd, lpadmin).
# lpstat -r exits 0 either way, and a cupsd that is still shutting down may answer once,
# so the printer is set up again until lpadmin gets through.
set -e
for i in $(seq 1 40); do
  pgrep -x cupsd >/dev/null || cupsd
  if LC_ALL=C lpstat -r 2>/dev/null | grep -qx "scheduler is running"; then
    { lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd; } && lpadmin -d PDF && break
  fi
  sleep 0.5
done
lpstat -p PDF
