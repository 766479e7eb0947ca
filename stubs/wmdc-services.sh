#!/bin/sh
# Stand-in for the install of Windows Mobile Device Center: creates its two service keys,
# HKLM\System\CurrentControlSet\Services\RapiMgr and ...\WcesComm, empty, in Mono's registry store.
services="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/system/currentcontrolset/services"
mkdir -p "$services/rapimgr" "$services/wcescomm"
