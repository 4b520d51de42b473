#!/usr/bin/env bash
# Starts an sshd on 127.0.0.1 at a free port for the SSH tests and examples, with a test user
# (password and key) and a second user for su. Prints the settings as shell exports; source it:
#   eval "$(bash tests/sshd.sh)"
set -euo pipefail
command -v /usr/sbin/sshd >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq openssh-server >/dev/null; }
dir=/tmp/ssh-test
mkdir -p $dir /run/sshd
for u in sshtest:sshtestpass:/bin/bash sshsu:sshsupass:/bin/sh; do
  IFS=: read -r name pass shell <<<"$u"
  id "$name" >/dev/null 2>&1 || useradd -m -s "$shell" "$name"
  echo "$name:$pass" | chpasswd
done
# The su user's login shell shows the prompt the actions set, so that their commands run after su.
echo "PS1='FBAT-XXX>'" > ~sshsu/.profile
[ -f $dir/host_key ] || ssh-keygen -q -t ed25519 -N '' -f $dir/host_key
[ -f $dir/id_rsa ] || ssh-keygen -q -t rsa -b 2048 -m PEM -N '' -f $dir/id_rsa
install -d -m 700 -o sshtest ~sshtest/.ssh
install -m 600 -o sshtest $dir/id_rsa.pub ~sshtest/.ssh/authorized_keys
port=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
cat > $dir/sshd_config <<CONF
ListenAddress 127.0.0.1
Port $port
HostKey $dir/host_key
PidFile $dir/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication yes
UsePAM yes
PrintMotd no
# Few sessions on one connection, so that a shell left open shows at the third command.
MaxSessions 2
CONF
[ -f $dir/sshd.pid ] && kill "$(cat $dir/sshd.pid)" 2>/dev/null || true
/usr/sbin/sshd -f $dir/sshd_config
fingerprint=$(ssh-keygen -l -E md5 -f $dir/host_key.pub | awk '{print $2}' | sed 's/^MD5://')
echo "export SSH_TEST_FINGERPRINT=$fingerprint SSH_TEST_PORT=$port SSH_TEST_USER=sshtest SSH_TEST_PASSWORD=sshtestpass SSH_TEST_KEY=$dir/id_rsa SSH_SU_USER=sshsu SSH_SU_PASSWORD=sshsupass"
