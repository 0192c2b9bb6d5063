#!/bin/bash
# End-to-end tests over HTTP: starts the site as start.sh serves it and checks the page's two jobs
# and its error branch. Build first: dotnet build src
cd "$(dirname "$0")/.."
port=8091
url=http://127.0.0.1:$port/MainPage.aspx
db=src/App_Data/Nwind.db
tmp=$(mktemp -d)
export LC_ALL=C
./start.sh $port > "$tmp/site.log" 2>&1 &
site=$!
trap 'kill $site; wait $site; rm -rf "$tmp"' EXIT
passed=0 failed=0
check() {
    if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); printf 'FAIL %s: expected\n%s\ngot\n%s\n' "$1" "$3" "$2"; fi
}
options() { grep -o '<option[^>]*>[^<]*' "$1" | sed 's/.*>//' | sort; }
hidden() { grep -o "id=\"$1\" value=\"[^\"]*\"" "$tmp/page.html" | sed 's/.*value="//;s/"$//'; }
sql() { sqlite3 "$db" "$1"; }

# The first request compiles the page.
for i in $(seq 120); do curl -sf -o "$tmp/page.html" "$url" && break; sleep 1; done

check "country list" "$(options "$tmp/page.html")" "$(sql 'SELECT Country FROM Customers GROUP BY Country ORDER BY Country')"

country=Germany
curl -sf -o "$tmp/report.html" "$url" --data-urlencode "__VIEWSTATE=$(hidden __VIEWSTATE)" \
    --data-urlencode "__EVENTVALIDATION=$(hidden __EVENTVALIDATION)" \
    --data-urlencode "__EVENTTARGET=ListBox1" --data-urlencode "__EVENTARGUMENT=" --data-urlencode "ListBox1=$country"
check "report title" "$(grep -o 'List of Customers in: [^<]*' "$tmp/report.html")" "List of Customers in: $country"
shown() { while read -r name; do grep -qF ">$name<" "$tmp/report.html" && echo "$name"; done; }
check "report rows" "$(sql 'SELECT CompanyName FROM Customers ORDER BY CompanyName' | shown)" \
    "$(sql "SELECT CompanyName FROM Customers WHERE Country = '$country' ORDER BY CompanyName")"
check "report count" "$(grep -o 'Total Customer Count: </td><td[^>]*>[0-9]*' "$tmp/report.html" | sed 's/.*>//')" \
    "$(sql "SELECT count(*) FROM Customers WHERE Country = '$country'")"

# With the database unreadable the page still loads, with an empty list.
mv "$db" "$db.saved"
echo "not a database" > "$db"
check "unreadable database" "$(curl -s -o "$tmp/page.html" -w '%{http_code}' "$url"; options "$tmp/page.html")" "200"
mv "$db.saved" "$db"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
