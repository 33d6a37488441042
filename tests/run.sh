#!/usr/bin/env bash
# Drives the Combined Portfolio report as a user does: starts a copy of the site with the README's start command
# on a fresh database, signs in through src/stubs/Login.aspx and reads the pages over HTTP.
set -u
cd "$(dirname "$0")/.."
tmp=$(mktemp -d) url=http://127.0.0.1:8080/Reports/CombinedPortfolio.aspx pass=0 fail=0
cp -r start.sh src "$tmp"; rm -f "$tmp"/src/App_Data/FT.{db,log}
db=$tmp/src/App_Data/FT.db
sqlite3 "$db" < src/App_Data/FT.sql
sqlite3 "$db" "INSERT INTO Quotes VALUES ('ABC',105,100),('XYZ',48.5,50),('FLT',20,20),('R1',1.004,1),('R2',1.004,1);
INSERT INTO Holdings VALUES ('C1','ABC',100,90),('C1','XYZ',50,55),('C3','R1',1,1),('C3','R2',1,1);
INSERT INTO TodaysTrades VALUES ('C1','ABC',10,102),('C1','XYZ',-20,49),('C1','FLT',5,19.5);"
"$tmp/start.sh" > "$tmp/site.log" 2>&1 & site=$!
trap 'kill $site; wait; rm -rf "$tmp"' EXIT

# page: the raw HTML, then a line of text a grid row (colour before the coloured figure, arrow by its image name)
show() {
    page=$(tr -d '\r\n' <<<"$1")
    page="$page"$'\n'$(sed -E 's/<tr>/\n/g; s/<img [^>]*\/([A-Za-z]+)\.gif"[^>]*>/ \1 /g; s/<[^>]*color:([A-Za-z]+);[^>]*>/ \1: /g;
        s/<[^>]*>/ /g; s/&nbsp;//g; s/ +/ /g; s/^ //; s/ $//' <<<"$page")
}
open() { show "$(curl -s -L -b "$tmp/$1" -c "$tmp/$1" "$2")"; }
refresh() {
    field() { grep -o "id=\"$1\" value=\"[^\"]*" <<<"$page" | cut -d'"' -f4; }
    show "$(curl -s -w '%{http_code}' -b "$tmp/$1" "$url" --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" \
        --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" -d 'RefreshImageButton.x=5&RefreshImageButton.y=5')"
}
check() {
    if grep -qF -- "$2" <<<"$page"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1: no '$2'"; fi
}
signin() { open "$1" "http://127.0.0.1:8080/stubs/Login.aspx?ClientId=$1"; }

for i in $(seq 120); do curl -sf -o /dev/null "$url" && break; sleep 1; done

# Job: open the report. ABC up (held 100 @ 90, bought 10 @ 102), XYZ down (held 50 @ 55, sold 20 @ 49), FLT unchanged.
signin C1
check "ABC row" "ABC 105.00 uparrow Green: 5.00 ( +5.00 %) 110 91.09 11550.00 10020.00 Green: 1530.00 15.27 % Green: 530.00"
check "XYZ row" "XYZ 48.50 downarrow Red: -1.50 ( -3 %) 30 59.00 1455.00 1770.00 Red: -315.00 -17.80 % Red: -65.00"
check "FLT row" "FLT 20.00 Aeq 0.00 ( 0 %) 5 19.50 100.00 97.50 Green: 2.50 2.56 % Green: 2.50"
check "totals" "Total 145 13105.00 11887.50 Green: 1217.50 10.24 % Green: 467.50"
check "FRAME without MenuId or FromSL" 'id="PopUpOrFrame" name="PopUpOrFrame" value="FRAME"'

# Job: Refresh shows a changed quote.
sqlite3 "$db" "UPDATE Quotes SET LastTradedPrice = 95 WHERE Symbol = 'ABC'"
refresh C1
check "refreshed ABC row" "ABC 95.00 downarrow Red: -5.00 ( -5 %) 110 91.09 10450.00 10020.00 Green: 430.00 4.29 % Red: -570.00"
check "refreshed totals" "Total 145 12005.00 11887.50 Green: 117.50 0.99 % Red: -632.50"

# The footer adds the rounded row figures: 1.004 + 1.004 shows 2.00, not 2.01.
signin C3
check "rounded totals" "Total 2 2.00 2.00 Green: 0.00 0.00 % Green: 0.00"

signin C2
check "client with nothing" "No Stocks Available"
open nobody "$url"
check "nobody signed in" "No Stocks Available"

open C1 "$url?MenuId=7"
check "POPUP with MenuId" 'value="POPUP"'
open C1 "$url?FromSL=1"
check "POPUP with FromSL" 'value="POPUP"'

# Refresh while the database can't be read: the page still answers and the log names the handler,
# also when many signed-in clients refresh at once.
for i in $(seq 30); do signin "C$i"; done
echo "not a database" > "$db"
codes=$(for i in $(seq 30); do (refresh "C$i"; echo "${page: -3}") & done; wait)
refresh C1
check "page answers" "</html>200"
page=$(cat "$tmp/src/App_Data/FT.log" 2>/dev/null)
check "log line" "PortfolioNavigator.ascx lnkCombinedPortfolio_Click System.Exception: CombinedPortfolio"
page="$(grep -c lnkCombinedPortfolio_Click <<<"$page") log lines, status $(sort -u <<<"$codes" | paste -sd,)."
check "refreshes at once" "31 log lines, status 200."

echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
