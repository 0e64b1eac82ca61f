#!/bin/sh
# Stand-in for Visual Studio's console launcher devenv.com: it only records the arguments it is given,
# one run a line, in devenv.args beside itself.
echo "$*" >> "$(dirname "$0")/devenv.args"
