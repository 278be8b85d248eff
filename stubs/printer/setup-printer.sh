#!/usr/bin/env bash
# STAND-IN for the printer, a device that is not rebuilt: Debian's CUPS with its PDF printer.
# Installs cups and printer-driver-cups-pdf, starts cupsd when it is not running, and adds the
# printer "PDF" as the default. Each printed job lands as a PDF file in ~/PDF.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
if ! dpkg -s cups printer-driver-cups-pdf > /dev/null 2>&1; then
    apt-get update -qq
    apt-get install -y -qq cups printer-driver-cups-pdf > /dev/null
fi
pgrep -x cupsd > /dev/null || cupsd
for i in $(seq 20); do lpstat -r > /dev/null 2>&1 && break; sleep 0.5; done
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
