#!/bin/sh
# Stand-in for the main program (001_Chart Chart.exe) that the updater tests start in its place.
echo "Virtual Stock Trader stand-in started in $(pwd)"
