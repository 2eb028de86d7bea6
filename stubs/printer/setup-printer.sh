#!/bin/sh
# Stands in for a printer device: Debian's CUPS with the CUPS-PDF driver, set up as the default
# printer "PDF". Every page printed lands as a PDF file in ~/PDF of the user who printed
# (/root/PDF for root). Needs the packages cups and printer-driver-cups-pdf; run as root.
set -e

# cups-pdf writes each user's jobs to ${HOME}/PDF; jobs of unknown users go to /var/spool/cups-pdf.
sed -i 's|^#*Out .*|Out ${HOME}/PDF|' /etc/cups/cups-pdf.conf

if ! lpstat -r 2>/dev/null | grep -qx "scheduler is running"; then
    cupsd
    # wait until the scheduler answers
    for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r 2>/dev/null | grep -qx "scheduler is running" && break; sleep 1; done
fi

lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
mkdir -p "$HOME/PDF"
lpstat -d
