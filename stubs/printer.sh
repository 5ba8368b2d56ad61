#!/bin/bash
# Stand-in for a printer: a private CUPS scheduler (Debian's cups) with one cups-pdf queue "PDF"
# (printer-driver-cups-pdf), so every print job becomes a PDF in $HOME/PDF. Mono finds it through
# CUPS_SERVER, the scheduler's local socket. Everything lives under one folder.
#   bash stubs/printer.sh start     starts it and prints the CUPS_SERVER line to export
#   bash stubs/printer.sh stop      stops it by its pid
#   bash stubs/printer.sh run CMD   starts it, runs CMD with CUPS_SERVER set, stops it, exits with CMD's code
set -u
dir=${LEGENDWORKS_CUPS_DIR:-/tmp/legendworks-cups}
sock=$dir/cups.sock

start () {
    stop
    mkdir -p "$dir"/{spool/tmp,cache,state,log,ppd,ssl}
    chmod 755 "$dir"
    chgrp -R lp "$dir"/spool "$dir"/cache
    chmod 770 "$dir"/spool "$dir"/spool/tmp "$dir"/cache
    cat > "$dir/cupsd.conf" <<EOF
Listen $sock
LogLevel warn
Browsing No
WebInterface No
DefaultAuthType None
<Location />
  Order allow,deny
  Allow all
</Location>
<Policy default>
  <Limit All>
    Order allow,deny
    Allow all
  </Limit>
</Policy>
EOF
    cat > "$dir/cups-files.conf" <<EOF
ServerRoot $dir
RequestRoot $dir/spool
TempDir $dir/spool/tmp
CacheDir $dir/cache
StateDir $dir/state
ServerBin /usr/lib/cups
DataDir /usr/share/cups
AccessLog $dir/log/access_log
ErrorLog $dir/log/error_log
PageLog $dir/log/page_log
SystemGroup root
EOF
    cupsd -f -c "$dir/cupsd.conf" -s "$dir/cups-files.conf" &
    echo $! > "$dir/cupsd.pid"
    for _ in $(seq 50); do [ -S "$sock" ] && break; sleep 0.2; done
    export CUPS_SERVER=$sock
    lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd && lpadmin -d PDF || return 1
}

stop () {
    if [ -f "$dir/cupsd.pid" ]; then
        kill "$(cat "$dir/cupsd.pid")" 2>/dev/null
        rm -f "$dir/cupsd.pid"
        sleep 0.5
    fi
}

case "${1:-}" in
    start) start >&2 && echo "export CUPS_SERVER=$sock" ;;
    stop) stop ;;
    run)
        shift
        start >&2 || { stop; exit 1; }
        "$@"
        code=$?
        stop
        exit $code ;;
    *) echo "usage: $0 start|stop|run CMD..." >&2; exit 2 ;;
esac
