#!/usr/bin/env bash
# Starts the local blog server the program publishes to: Debian's WordPress on
# http://127.0.0.1:8080/blog (XML-RPC at /blog/xmlrpc.php), admin user "blogwriter",
# password "blogwriter-pass". Installs the packages when missing; safe to run twice.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
PKGS="wordpress mariadb-server apache2 libapache2-mod-php php-mysql php-xml"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -q
  apt-get install -y -q --no-install-recommends $PKGS
fi

service mariadb start
mysql -u root <<SQL
CREATE DATABASE IF NOT EXISTS wordpress;
CREATE USER IF NOT EXISTS 'wordpress'@'localhost' IDENTIFIED BY 'wordpress-db';
GRANT ALL PRIVILEGES ON wordpress.* TO 'wordpress'@'localhost';
FLUSH PRIVILEGES;
SQL

cat > /etc/wordpress/config-127.0.0.1.php <<'PHP'
<?php
define('DB_NAME', 'wordpress');
define('DB_USER', 'wordpress');
define('DB_PASSWORD', 'wordpress-db');
define('DB_HOST', 'localhost');
define('WP_CONTENT_DIR', '/var/lib/wordpress/wp-content');
define('WP_HOME', 'http://127.0.0.1:8080/blog');
define('WP_SITEURL', 'http://127.0.0.1:8080/blog');
PHP
ln -sf /etc/wordpress/config-127.0.0.1.php /etc/wordpress/config-localhost.php
mkdir -p /var/lib/wordpress/wp-content/uploads
chown -R www-data:www-data /var/lib/wordpress/wp-content/uploads

echo 'Listen 127.0.0.1:8080' > /etc/apache2/ports.conf
cat > /etc/apache2/sites-available/blog.conf <<'CONF'
<VirtualHost 127.0.0.1:8080>
    Alias /blog/wp-content /var/lib/wordpress/wp-content
    Alias /blog /usr/share/wordpress
    <Directory /usr/share/wordpress>
        Options FollowSymLinks
        AllowOverride Limit Options FileInfo
        DirectoryIndex index.php
        Require all granted
    </Directory>
    <Directory /var/lib/wordpress/wp-content>
        Options FollowSymLinks
        Require all granted
    </Directory>
</VirtualHost>
CONF
a2dissite -q 000-default >/dev/null 2>&1 || true
a2ensite -q blog >/dev/null
service apache2 restart

URL=http://127.0.0.1:8080/blog
for i in $(seq 1 30); do
  curl -s --noproxy '*' -o /dev/null "$URL/wp-login.php" && break
  sleep 1
done
if ! curl -s --noproxy '*' "$URL/wp-admin/install.php" | grep -q 'already installed'; then
  curl -s --noproxy '*' -o /dev/null "$URL/wp-admin/install.php?step=2" \
    --data-urlencode weblog_title=BlogWriter --data-urlencode user_name=blogwriter \
    --data-urlencode admin_password=blogwriter-pass --data-urlencode admin_password2=blogwriter-pass \
    --data-urlencode admin_email=blogwriter@localhost.localdomain --data-urlencode pw_weak=1 \
    --data-urlencode blog_public=0
fi
echo "WordPress: $URL (XML-RPC: $URL/xmlrpc.php, user blogwriter, password blogwriter-pass)"
