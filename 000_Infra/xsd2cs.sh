#!/bin/bash
# Generates the typed DataSet of one .xsd with Mono's xsd tool (namespace from the schema's
# infra:namespace attribute), then makes its classes partial and its tables enumerable as rows.
set -e
xsd_plik="$1"; cel="$2"
mkdir -p "$cel"
ns=$(grep -o 'infra:namespace="[^"]*"' "$xsd_plik" | head -1 | sed 's/.*="\(.*\)"/\1/')
nazwa=$(basename "$xsd_plik" .xsd)
tmp=$(mktemp -d)
xsd "$xsd_plik" /dataset /namespace:"$ns" /o:"$tmp" > "$tmp/log" || { cat "$tmp/log"; exit 1; }
perl -0777 -pe '
  s/public class (\w+)DataTable : System\.Data\.DataTable, System\.Collections\.IEnumerable \{/public partial class $1DataTable : System.Data.DataTable, System.Collections.Generic.IEnumerable<$1Row> {\n            public System.Collections.Generic.IEnumerator<$1Row> GetEnumerator() { foreach ($1Row r in this.Rows) yield return r; }\n            public System.Collections.Generic.IEnumerable<$1Row> AsEnumerable() { return this; }/g;
  s/public System\.Collections\.IEnumerator GetEnumerator\(\) \{/System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {/g;
  s/public class /public partial class /g;
  s/internal System\.Data\.DataColumn /public System.Data.DataColumn /g;
  s/internal (\w+DataTable)\(\)/public $1()/g;
' "$tmp/$nazwa.cs" > "$cel/$nazwa.cs"
rm -rf "$tmp"
