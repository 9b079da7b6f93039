#!/bin/sh
# Stand-in for the main program (001_Chart Chart.exe) that the updater starts until Chart builds.
echo "Virtual Stock Trader stand-in started in $(pwd)"
