#!/usr/bin/env bash
# Test servers on loopback, for the tests and for trying the programs by hand.
#   tests/servers.sh start   starts them (again) and prints where their files are
#   tests/servers.sh stop    stops them by the process ids saved at start
# FTP:  127.0.0.1:2121, user ftptest, password ftptest (Debian's python3-pyftpdlib, at 1 MB/s)
# SFTP: 127.0.0.1:2222, user sftptest, password sftptest (Debian's openssh-server, own sshd config)
set -e
DIR=/tmp/ftp-test-servers
case "$1" in
start)
  "$0" stop
  rm -rf "$DIR"
  mkdir -p "$DIR/ftp/folder"
  echo "A small text file." > "$DIR/ftp/readme.txt"
  head -c 4M /dev/urandom > "$DIR/ftp/large.bin"
  # Transfers are held to 1 MB/s, so that progress can be watched and a transfer stopped.
  /usr/bin/python3 - "$DIR/ftp" > "$DIR/ftp.log" 2>&1 <<'PY' &
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler, ThrottledDTPHandler
from pyftpdlib.servers import FTPServer
authorizer = DummyAuthorizer()
authorizer.add_user("ftptest", "ftptest", sys.argv[1], perm="elradfmwMT")
ThrottledDTPHandler.read_limit = ThrottledDTPHandler.write_limit = 1024 * 1024
FTPHandler.authorizer = authorizer
FTPHandler.dtp_handler = ThrottledDTPHandler
FTPServer(("127.0.0.1", 2121), FTPHandler).serve_forever()
PY
  echo $! > "$DIR/ftp.pid"

  id sftptest > /dev/null 2>&1 || useradd -m sftptest
  echo sftptest:sftptest | chpasswd
  home=$(getent passwd sftptest | cut -d: -f6)
  ssh-keygen -q -t ed25519 -N '' -f "$DIR/host_key"
  ssh-keygen -q -m PEM -t rsa -b 2048 -N passphrase -f "$DIR/client_key"
  rm -rf "$home/.ssh"
  install -d -m 700 -o sftptest "$home/.ssh"
  install -m 600 -o sftptest "$DIR/client_key.pub" "$home/.ssh/authorized_keys"
  install -m 644 -o sftptest "$DIR/ftp/readme.txt" "$DIR/ftp/large.bin" "$home/"
  cat > "$DIR/sshd_config" <<EOF
Port 2222
ListenAddress 127.0.0.1
HostKey $DIR/host_key
PasswordAuthentication yes
PubkeyAuthentication yes
UsePAM yes
Subsystem sftp internal-sftp
PidFile $DIR/sshd.pid
EOF
  mkdir -p /run/sshd
  /usr/sbin/sshd -f "$DIR/sshd_config"
  for i in $(seq 50); do
    ssh-keyscan -p 2222 127.0.0.1 2> /dev/null | grep -v '^#' > "$DIR/known_hosts" || true
    [ -s "$DIR/known_hosts" ] && (echo > /dev/tcp/127.0.0.1/2121) 2> /dev/null && break
    sleep 0.2
  done
  cat <<EOF
FTP server:   127.0.0.1:2121  user ftptest, password ftptest, folder $DIR/ftp
SFTP server:  127.0.0.1:2222  user sftptest, password sftptest, folder $home
Known hosts:  $DIR/known_hosts
Server key:   $DIR/host_key.pub (the server's public host key)
Client key:   $DIR/client_key (passphrase "passphrase"), accepted for sftptest
EOF
  ;;
stop)
  for server in ftp sshd; do
    [ -f "$DIR/$server.pid" ] && kill "$(cat "$DIR/$server.pid")" 2> /dev/null || true
    rm -f "$DIR/$server.pid"
  done
  ;;
*)
  echo "usage: $0 start|stop" >&2
  exit 2
  ;;
esac
